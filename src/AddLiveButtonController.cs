/*
 * Offers a rewarded video for extra lives. The button hides itself at Start, and CallButton shows
 * it again only if ads were initialized at Start and no reward has been granted yet. ShowPromo
 * plays the video only when no win, lose or game menu is open. A finished view adds three lives,
 * refreshes the life display, counts the view in prefs, hides the button for good and reports the
 * new count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AddLiveButtonController : MonoBehaviour
{

    private bool isInitPromo;
    private bool isShowing;

    void Start()
    {
        // Initialization is checked only once, so if ads become ready after Start the button stays
        // hidden.
        if (Advertisement.isInitialized)
        {
            isInitPromo = true;
        }
        else
        {
            isInitPromo = false;
        }

        isShowing = false;

        gameObject.SetActive(false);
    }

    public void CallButton()
    {
        if (isInitPromo && !isShowing)
        {
            gameObject.SetActive(true);
        }
    }

    public void ShowPromo()
    {
        if (!WinGameMenu.IsShow && !game_menu_interface.isGameMenuActive && !LoseGameMenu.IsShow)
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                interface_controller.life += 3;
                interface_controller.setLife();
                isShowing = true;
                PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD) + 1);
            	gameObject.SetActive(false);
                
                GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
