/*
 * Shows the end-of-level win screen and settles its rewards. Win activates the panel and disables
 * the in-game control buttons. SaveGameProgress then computes earnMoney and the score, credits
 * money and records the stage's best result, and SaveProgressStage stores each active tower.
 * earnMoney is static and set during Win, so the rewarded video started by PromoBonus pays a
 * quarter of the most recent win's reward. CallChooseMenu leaves for the choose scene through the
 * fade controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;


public class WinGameMenu : MonoBehaviour 
{
	public Button gameMenu;             //В меню игры 
	public Button play;                 //ускорить до 1-х
	public Button stop;                 //ускорить до 2-х
	public Button acsel_on;             //включить ускорение
	public Button acsel_off;            //выключить ускорение

	public Button start;

	public Text scoreText;
	public Text moneyText;
	public Text bonusMoneyText;

	//Запускалка затемнения
	public FadeController fade;

	public static bool IsShow;
	/// <summary>
	/// Reward set by the last SaveGameProgress call; the video bonus and its label are both derived
	/// from it.
	/// </summary>
	public static int earnMoney;

	//Вызов меню - End Game
	public void Win()
	{
		gameObject.SetActive(true);
		IsShow = true;
		camera_controller.SetTimeScale(1);

		//Отключить кнопки под xml
		gameMenu.enabled = false;
		play.enabled = false;
		stop.enabled = false;
		acsel_on.enabled = false;
		acsel_off.enabled = false;
		start.enabled = false;

		//Сохранение прогресса
		SaveGameProgress();
		SaveProgressStage();

		// Reporting comes after both saves, so it runs once the stage's score and pref values have
		// been written.
		GPSManager.ReportScores ();

		GPSManager.UnlockAchivements ();
	}
	//Посмотреть видео - дополнительные бабки
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// The bonus is a quarter of earnMoney rounded to nearest: earnMoney 90 gives
				// (int)(22.5 + 0.5) = 23. The same sum goes to MagazineMoney and TotalMoney, and
				// SetBonusMoneyText shows the same formula.
				PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney)+(int)(earnMoney * 0.25f + 0.5f));
				PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney)+(int)(earnMoney * 0.25f + 0.5f));
				//количество просмотренных роликов 
				PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD)+1);
				// Reports the updated watch count; any exception from updating the bonus label
				// below is ignored, so the credit stays recorded.
				GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
				//set  bonus Money text
				try
				{SetBonusMoneyText();}
				catch 
				{}
				break;
			case ShowResult.Skipped:
				break;
			case ShowResult.Failed:
				break;
		}
	}

	//Кнопка посмотреть видео
	public void PromoBonus()
	{
		var options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		// HandleShowResult receives the outcome of the rewarded video placement.
		Advertisement.Show("rewardedVideo",options);
	}

	private void SetBonusMoneyText(){
		bonusMoneyText.gameObject.SetActive (true);
		bonusMoneyText.text = " + "+((int)(earnMoney * 0.25f + 0.5f)).ToString();
	}

	//Изменении уровновые значения при победе - разблокировка доп. миссий
	private void SaveGameProgress()
	{
		const int cf = 10;
		// Base reward is 10 per remaining life times (3 - DIFFICULT): 5 lives at difficulty 0 give
		// 150, while difficulty 3 gives 0.
		earnMoney = cf * interface_controller.life * (3-GameParametrs.DIFFICULT);
		// Applies the PlayerBonus percentage with rounding: 150 with a bonus of 10 becomes
		// (int)(165 + 0.5) = 165.
		earnMoney = (int) (earnMoney * (1f + PrefManager.GetIntPref(PrefManager.PlayerBonus, 2) / 100f) + 0.5f);
		if (PrefManager.HasPref(PrefManager.RewardBonusMoney))
		{
		   earnMoney = (int) (earnMoney * (1f + PrefManager.GetIntPref(PrefManager.RewardBonusMoney) / 100f) + 0.5f);
		}
		
		//если миссия уже пройдена
		if (PrefManager.HasPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage))
		{
			// A stage that already has a score pays half, with integer division: 165 becomes 82.
			earnMoney/=2;
		}
		//иначе первый раз проходим
		else
		{
			// First clear records this level and stage as the unlock point.
			PrefManager.SetPref(PrefManager.UnlockLevel, PreLoadSceneController.idLevel);
			PrefManager.SetPref(PrefManager.UnlockStage, PreLoadSceneController.idStage);
		}

		PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney)+earnMoney);
		PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney)+earnMoney);

		//Сцчет
		int score = (2*interface_controller.totalMoney - interface_controller.spendMoney)
					* interface_controller.life * (10*(4-GameParametrs.DIFFICULT));
	
		// Score is (2 * totalMoney - spendMoney) * lives * 10 * (4 - DIFFICULT): 100 earned, 50
		// spent, 5 lives and difficulty 1 give 150 * 5 * 30 = 22500. Score, lives and difficulty
		// are replaced together, only when the new score is strictly higher.
		if (PrefManager.HasPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage))
		{
			//записываем новый счет и крч обнов характеристик - лучше если жизни полные и сложность выше
			if (score > PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage))
			{
				PrefManager.SetPref(PrefManager.LevelStageScore, 
					PreLoadSceneController.idLevel, PreLoadSceneController.idStage, score);

				PrefManager.SetPref(PrefManager.LevelStageLifes, 
					PreLoadSceneController.idLevel, PreLoadSceneController.idStage, interface_controller.life);

				PrefManager.SetPref(PrefManager.LevelStageDiff, 
					PreLoadSceneController.idLevel, PreLoadSceneController.idStage, GameParametrs.DIFFICULT);
			}
		}
		else
		{
			PrefManager.SetPref(PrefManager.LevelStageScore, 
				PreLoadSceneController.idLevel, PreLoadSceneController.idStage, score);

			PrefManager.SetPref(PrefManager.LevelStageLifes, 
				PreLoadSceneController.idLevel, PreLoadSceneController.idStage, interface_controller.life);

			PrefManager.SetPref(PrefManager.LevelStageDiff, 
				PreLoadSceneController.idLevel, PreLoadSceneController.idStage, GameParametrs.DIFFICULT);
		}

		scoreText.text = score.ToString();
		moneyText.text = earnMoney.ToString();

	}

	//Сохранение всех доп. башен - если разблокировали
	private void SaveProgressStage()
	{
		// Active towers are numbered in visiting order; SaveInStage gets that index and the final
		// count is stored for the stage.
		int curTowerNum = 0;

		for (int i = 0; i < level_factory.towers.childCount; i++)
		{
			for (int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
			{
				for (int k = 0; k < level_factory.towers.GetChild (i).GetChild (j).childCount; k++) 
				{
					// Towers sit three levels below level_factory.towers; only active ones count,
					// so inactive slots leave no gaps in the numbering.
					if (level_factory.towers.GetChild (i).GetChild (j).GetChild (k).gameObject.activeSelf) 
					{
						level_factory.towers.GetChild (i).GetChild (j).GetChild (k).GetComponent<tower_controller> ().SaveInStage (curTowerNum);
						curTowerNum++;
					}

				}
			}
		}
		PrefManager.SetPref(PrefManager.TowerNumAfterStage, 
			PreLoadSceneController.idLevel, PreLoadSceneController.idStage, curTowerNum);
	}

	public void CallChooseMenu()
	{
		// Does nothing unless FadeController.isClose is true.
		if (FadeController.isClose)
		{
			camera_controller.SetTimeScale(1);
			StartCoroutine(fade.StartSwitch(SceneSwitcher.chooseSceneName));
		}
	}

	private IEnumerator LoadChooseMenu()
	{
		if (FadeController.isClose)
		{
			camera_controller.SetTimeScale(1);
			// WaitForSeconds counts scaled game time, so the 4-second delay depends on the scale
			// set just before it.
			yield return new WaitForSeconds(4);
			StartCoroutine(fade.StartSwitch(SceneSwitcher.chooseSceneName));
		}

	}
}
