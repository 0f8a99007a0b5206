/*
 * Drives the level-choice popup, which opens and closes through its Animator bool "Show". A tap
 * outside any 2D collider or Escape closes it, and the back button either closes it or fades to
 * the main menu. Start decides once, from saved prefs, whether to activate the rate panel or the
 * other panel. PlayGame closes the popup and fades to the magazine scene, and the leaderboard
 * button picks a Google Play leaderboard from the static level and stage ids on
 * PreLoadSceneController. Every scene change goes through fade.StartSwitch and waits on
 * FadeController.isClose.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class choose_level_menu : MonoBehaviour {
	public Camera cam;
	public Text nameLevel;
	public FadeController fade;
	public PanelRateController ratePanel;
	public PanelRateController otherPanel;

	/// <summary>
	/// Show sets this, and the next Update clears it without reading the mouse, so a press in the
	/// frame right after Show cannot close the popup.
	/// </summary>
	bool firstTouch = true;

	void Start () {
		camera_controller.SetTimeScale (1f);
		// Without the IsShowRate pref, the rate panel appears once UnlockLevel is at least 1. With
		// it, the other panel appears only if IsShowNewGame is absent and both the unlocked level
		// and stage are at least 1. Example: with IsShowRate set, UnlockLevel 2 and UnlockStage 0
		// show neither panel.
		if (PrefManager.HasPref (PrefManager.IsShowRate)) {
			if (!PrefManager.HasPref (PrefManager.IsShowNewGame)) {
				if (PrefManager.HasPref (PrefManager.UnlockLevel) && PrefManager.GetIntPref (PrefManager.UnlockLevel) >= 1
				    && PrefManager.GetIntPref (PrefManager.UnlockStage) >= 1) {
					otherPanel.gameObject.SetActive (true);
				}
			}
		} else {
			if (PrefManager.HasPref (PrefManager.UnlockLevel) && PrefManager.GetIntPref (PrefManager.UnlockLevel) >= 1) {
				ratePanel.gameObject.SetActive (true);
			}
		}
	}
	
	public void Close() {
		this.GetComponent<Animator> ().SetBool ("Show", false);
	}

	/// <summary>
	/// Ignored while a rate panel is open. An open popup is closed first, and only a closed popup
	/// lets the back button fade to the main menu.
	/// </summary>
	public void BackButton() {
		if (!PanelRateController.RATEOPEN) {
			if (this.GetComponent<Animator> ().GetBool ("Show")) {
				this.GetComponent<Animator> ().SetBool ("Show", false);
			} else {
				if (FadeController.isClose) {
					StartCoroutine (fade.StartSwitch (SceneSwitcher.mainMenuSceneName));
				}
			}
		}
	}

	public void Show() {
		this.GetComponent<Animator> ().SetBool ("Show", true);
		firstTouch = true;
	}

	public void ShowAchivements(){
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		}
	}

	public void ShowLeaderBoard()
	{
		if (Social.localUser.authenticated)
		{
			// idLevel and idStage pick one leaderboard: idLevel 2 with idStage 1 opens the
			// LEVEL3_STAGE2 board. Levels 0, 1 and 8 have two stages and the rest have three; any
			// other combination opens nothing.
			switch (PreLoadSceneController.idLevel) {
			case 0:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL1_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL1_STAGE2");
					break;
				}
				break;
					
			case 1:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL2_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL2_STAGE2");
					break;
				}
				break;
			case 2:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL3_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL3_STAGE2");
					break;
				case 2:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL3_STAGE3");
					break;
				}
				break;
			case 3:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL4_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL4_STAGE2");
					break;
				case 2:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL4_STAGE3");
					break;
				}
				break;
			case 4:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL5_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL5_STAGE2");
					break;
				case 2:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL5_STAGE3");
					break;
				}
				break;
			case 5:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL6_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL6_STAGE2");
					break;
				case 2:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL6_STAGE3");
					break;
				}
				break;
			case 6:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL7_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL7_STAGE2");
					break;
				case 2:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL7_STAGE3");
					break;
				}
				break;
			case 7:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL8_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL8_STAGE2");
					break;
				case 2:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL8_STAGE3");
					break;
				}
				break;

			case 8:
				switch (PreLoadSceneController.idStage) {
				case 0:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL9_STAGE1");
					break;
				case 1:
					PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_LEVEL9_STAGE2");
					break;
				}
				break;
			}
		}
	}

	void Update () {
		if (firstTouch) {
			firstTouch = false;
		} else {
			if (Input.GetMouseButtonDown (0)) {
				// A zero-direction 2D raycast only reports a collider under the tapped world
				// point, so a tap on empty space closes the popup.
				RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if (hit.collider == null) {
					Close ();
				}
			}
		}

		// Escape only closes an open popup here; InterfaceChooseScene handles leaving the scene.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!PanelRateController.RATEOPEN) {
				if (FadeController.isClose) {
					if (this.GetComponent<Animator> ().GetBool ("Show")) {
						Close ();
					}
				}
			}
		}
	}

	public void PlayGame()
	{
		if(FadeController.isClose)
		{
			Close ();
			LoadGame ();
		}
	}

	void LoadGame()
	{
		StartCoroutine(fade.StartSwitch (SceneSwitcher.magazineSceneName));
	}
}
