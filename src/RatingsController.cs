/*
 * Reports the saved total money to a Google Play Games leaderboard on Start, first storing zero if
 * no value exists. It then hides the object when the local user is not signed in. The public
 * methods open the Play Games UI for one of three leaderboards.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class RatingsController : MonoBehaviour
{
    void Start()
    {
        if (!PrefManager.HasPref(PrefManager.TotalMoney))
        {
            PrefManager.SetPref(PrefManager.TotalMoney, 0);
        }

        GPSManager.ReportToTotalMoneyTable(PrefManager.GetIntPref(PrefManager.TotalMoney));

        if (!Social.localUser.authenticated)
        {
            gameObject.SetActive(false);
        }

    }

    public void ShowTotalMoneyUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_MONEY");
    }

    public void ShowDaysRewardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_DAYS_REWARD");

    }

    public void ShowNumSessionsUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_NUM_SESSIONS");

    }
}
