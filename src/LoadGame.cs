/*
 * Runs the start-up sequence of the loading scene as one timed coroutine. It prepares cloud-save
 * tracking, restores the music and effect flags from stored prefs, and writes "ERROR" into the
 * donation item strings. It then initialises ads and Google Play Games sign-in, and finally fades
 * to the main menu. The waits add up to about two seconds (0.1 + 0.1 + 0.2 + 1.6) before the
 * switch starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class LoadGame : MonoBehaviour {

    public FadeController fade;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so each yield pauses this sequence without
    /// blocking the frame.
    /// </summary>
    IEnumerator Start()
    {
        // Loads the list of prefs for cloud saves before any setter records into it; the object
        // is kept across scenes from here on.
        GetComponent<SaveOnlineController>().Init();
        yield return new WaitForSeconds(0.1f);
        LoadAudioParam();
        InitStringItemsDonate();

        yield return new WaitForSeconds(0.1f);
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_ADS_GAME_ID");
        }

        yield return new WaitForSeconds(0.2f);
        StartGPS();

        yield return new WaitForSeconds(1.6f);
        // The fade runs as its own coroutine, and the scene switch happens inside
        // FadeController.StartSwitch.
        StartCoroutine( fade.StartSwitch(SceneSwitcher.mainMenuSceneName) );

    }

    private void InitStringItemsDonate()
    {
        // Writes six slots (0, 1, 3, 4, 5 and 6); index 2 is skipped, so any value already stored
        // there survives.
        for (int i = 0; i < 7; i++)
        {
            if (i != 2)
                PrefManager.SetPref(PrefManager.StringItemDonate, i, "ERROR");
        }
    }

    private void StartGPS()
    {
        // The config must be passed to InitializeInstance before Activate. Activate makes Play
        // Games the active Social platform, which is what Social.localUser below refers to.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // Sign-in is asynchronous and its result arrives in this callback. Only a successful
        // sign-in reports to the visit table; a failed one does nothing and start-up carries on.
        Social.localUser.Authenticate(success => {
            if (success)
            {
                GPSManager.ReportToVisitTable();
            }else
            {
                
            }

        }); 
    }

    private void LoadAudioParam()
    {
        // The GameParametrs flag is overridden only when the pref exists. A stored 0 means off and
        // any other value means on, so 1 or 2 both set true.
        if (PrefManager.HasPref(PrefManager.SoundMusic))
        {
            bool isSound = true;
            if (PrefManager.GetIntPref(PrefManager.SoundMusic) == 0)
            {
                isSound = false;
            }
            GameParametrs.ISSOUND = isSound;
        }

        if (PrefManager.HasPref(PrefManager.SoundEffect))
        {
            bool isSound = true;
            if (PrefManager.GetIntPref(PrefManager.SoundEffect) == 0)
            {
                isSound = false;
            }
            GameParametrs.ISEFFECT = isSound;
        }
    }
}
