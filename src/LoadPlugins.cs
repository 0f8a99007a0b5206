/*
 * On start, configures Google Play Games with saved games enabled, makes it the active platform
 * and signs the user in; success reports a visit, failure logs a warning.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LoadPlugins : MonoBehaviour
{
    private void Start()
    {
        StartGPS();
    }

    private void StartGPS()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
                GPSManager.ReportToVisitTable();
            else
                Debug.LogWarning("Failed to sign in with Google Play Games.");
        });
    }
}
