/*
 * Button handlers for the main menu. Scene changes go through the fade, and submenus open by
 * setting Animator bools on the parent. It also shows leaderboards, opens store links and quits.
 * Start makes sure the TotalMoney pref exists, then reports it to the money leaderboard.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class main_menu_controller : MonoBehaviour {

    public FadeController fade;
    public GameObject reward;	

    private void Start()
    {
        // A missing pref is seeded with 0, so the leaderboard report below always reads a value.
        if (!PrefManager.HasPref(PrefManager.TotalMoney))
        {
            PrefManager.SetPref(PrefManager.TotalMoney, 0);
        }
        GPSManager.ReportToTotalMoneyTable(PrefManager.GetIntPref(PrefManager.TotalMoney));
    }

    public void continueGame()
    {
        // The switch starts only while FadeController.isClose is true; taps at other times are
        // ignored.
        if (FadeController.isClose)
        {
            StartCoroutine(fade.StartSwitch(SceneSwitcher.chooseSceneName));
        }
    }
    public void callSettingsMenu()
    {
        // Submenus are shown by a bool on the parent Animator; the settings menu clears
        // "ShowSettings" to close itself.
        transform.parent.GetComponent<Animator>().SetBool("ShowSettings", true);
    }
	public void callCloudMenu()
    {
        transform.parent.GetComponent<Animator>().SetBool("ShowCloud", true);
    }
    public void callAuthorsMenu()
    {
        transform.parent.GetComponent<Animator>().SetBool("ShowAuthors", true);
    }

    public void ShowLeaderboardUI()
    {
        // Opens the leaderboards only for a signed-in user; otherwise the tap does nothing.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }

    public void FBPromo()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tdFinal");
    }
    public void OtherGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void ExitApp()
    {
        Application.Quit();
            
    }
    

    private void Update()
    {
        // Escape quits only when the reward panel is hidden, none of the three submenu bools is
        // set, and the fade is closed. A Back press inside a submenu is therefore left to that
        // submenu; settings handles it on key-up.
        if (Input.GetKeyDown(KeyCode.Escape) && !reward.activeSelf
            && !transform.parent.GetComponent<Animator>().GetBool("ShowSettings")
            && !transform.parent.GetComponent<Animator>().GetBool("ShowCloud")
            && !transform.parent.GetComponent<Animator>().GetBool("ShowAuthors")
            && FadeController.isClose)
        {
            ExitApp();
        }
    }
}
