// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (the active social platform, its
// local user, score and achievement reports). Until another platform (Play Games) is made active,
// Social.Active is Local, which never signs in and keeps no reports.
using System;

namespace UnityEngine
{
    public static class Social
    {
        private static SocialPlatforms.ISocialPlatform active;

        public static SocialPlatforms.ISocialPlatform Active
        {
            get
            {
                if (active == null)
                    active = new SocialPlatforms.Local();
                return active;
            }
            set { active = value; }
        }

        public static SocialPlatforms.ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }

    /// <summary>The engine's own platform: nobody signs in, so every report fails.</summary>
    public class Local : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public void ShowAchievementsUI()
        {
        }

        /// <summary>
        /// authenticated is always false and Authenticate always reports failure here, while
        /// Unity's Local platform signs the local user in and reports success.
        /// </summary>
        private class LocalUser : ILocalUser
        {
            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                if (callback != null) callback(false);
            }
        }
    }
}
