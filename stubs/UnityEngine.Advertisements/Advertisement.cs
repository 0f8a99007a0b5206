// Stand-in for Unity Ads (UnityEngine.Advertisements): Advertisement, ShowOptions, ShowResult.
// No network: an ad "plays" at once and reports Finished when the service is initialised, Failed when not.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown.Add(placementId);
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }

        /// <summary>Host-only (not Unity's): the placements asked to show, in order.</summary>
        public static List<string> Shown = new List<string>();

        /// <summary>Host-only (not Unity's): back to an uninitialised service with nothing shown.</summary>
        public static void HostReset()
        {
            isInitialized = false;
            Shown.Clear();
        }
    }
}
