/*
 * Lose-screen panel that, while enabled, marks play as stopped through GameParametrs.ISPLAY and
 * disables the in-game menu buttons, restoring them and showing the play button when it is
 * disabled again. The second-life button shows a rewarded ad, and only a finished view grants five
 * lives, counts the view in prefs, reports the new count and closes the panel. Restart switches to
 * the shop scene only when the fade reports closed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LoseGameMenu : MonoBehaviour {
	public Button gameMenu;
	public Button play;
	public Button stop;
	public Button acsel_on;
	public Button acsel_off;
	public Button start;

	public Button secondLife;

	public FadeController fade;

	/// <summary>
	/// Public and static, so other scripts can check whether the lose panel is showing without
	/// holding a reference.
	/// </summary>
	public static bool IsShow = false;

	void OnEnable()
	{
		GameParametrs.ISPLAY = false;
		//панель досрочного завершения уровня
		gameMenu.enabled = false;
		//кнопка продолжения уровня
		play.enabled = false;
		//кнопка досрочного завершения уровня
		stop.enabled = false;
		//кнопка включения автоускорения
		acsel_on.enabled = false;
		//кнопка отключения автоускорения
		acsel_off.enabled = false;
		//кнопка начала игры
		start.enabled = false;

		IsShow = true;
	}

	void OnDisable()
	{
		gameMenu.enabled = true;
		play.enabled = true;
		stop.enabled = true;
		acsel_on.enabled = true;
		acsel_off.enabled = true;
		start.enabled = true;

		stop.gameObject.SetActive (false);
		play.gameObject.SetActive (true);

		IsShow = false;
		GameParametrs.ISPLAY = true;
	}

	public void GetSecondLive()
	{
		ShowOptions statOpt = new ShowOptions();
		statOpt.resultCallback = HandleShowResult;
		// Hidden before the ad starts so it cannot be pressed again while the video runs.
		secondLife.gameObject.SetActive (false);
		Advertisement.Show("rewardedVideo", statOpt);
	}

	public void Restart()
	{
		if (FadeController.isClose)
		{
			camera_controller.SetTimeScale(1f);
			
			StartCoroutine(fade.StartSwitch(SceneSwitcher.magazineSceneName));
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			interface_controller.life += 5;
			interface_controller.setLife ();
			PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD) + 1);
			//отсылка на стату
			GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
			// Deactivating the panel runs OnDisable, which re-enables the buttons and sets ISPLAY
			// back to true.
			this.gameObject.SetActive(false);
			break;
		// Skipped and failed views grant nothing, and the second-life button stays hidden.
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
}
