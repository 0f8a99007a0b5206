/*
 * Spends one stored bonus charge per click and applies the bonus to every active tower for
 * timeReloading seconds of play. reloadImage fills while the timer runs, and the button cannot
 * fire again until the timer finishes. The charge count is read from prefs at Start and written
 * back through SubMagazineAbilityBonuses after each use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpecialBonusButton : MonoBehaviour 
{
	public Image reloadImage;
	public float timeReloading;
	public tower_controller.Bonuses bonus;
	public Text numBonusText;
	private int numBonus;
	public GameObject textBonusObject;
	private bool isReload = true;

	private void Start()
	{
		numBonus = 0;
		switch(bonus)
		{
			case tower_controller.Bonuses.Damage:
			numBonus = PrefManager.GetIntPref(PrefManager.BonusDamage);
			break;

			case tower_controller.Bonuses.Speed:
			numBonus = PrefManager.GetIntPref(PrefManager.BonusAS);
			break;
		}
		SetTextNumBonus();
	}

	private void OnMouseDown()
	{
		// The click is ignored while reloading, while time is stopped, when no charges are left,
		// or while a win, lose or game menu is open.
		if(isReload && Time.timeScale != 0 && numBonus > 0 && !WinGameMenu.IsShow && !game_menu_interface.isGameMenuActive && !LoseGameMenu.IsShow)
		{
			GPSManager.UnlockBonusBtnAchivements();
			numBonus--;
			SetTextNumBonus();
			SubMagazineAbilityBonuses.SaveChanges(bonus, numBonus);
			StartCoroutine(WaitReloading());
		}
	}

	private void SetTextNumBonus()
	{
		numBonusText.text = numBonus.ToString();
	}

	private IEnumerator WaitReloading()
	{
		isReload = false;
		reloadImage.fillAmount = 0;
		float time = 0;
		ActivateBonus();
		
		// Time only advances while GameParametrs.ISPLAY is set, so pauses stretch the effect. With
		// timeReloading at 10, the fill reaches 0.5 after five seconds of play.
		while(time < timeReloading)
		{
			yield return new WaitForEndOfFrame();
			if(GameParametrs.ISPLAY)
			{
				time += Time.deltaTime;
				reloadImage.fillAmount = time / timeReloading;
			}
		}
		DeActivateBonus();
		isReload = true;
	}

	private void ActivateBonus()
	{
		textBonusObject.SetActive(true);
		// Towers sit three levels below level_factory.towers, and each active one at that depth
		// must carry a tower_controller.
		for(int i = 0; i < level_factory.towers.childCount; i++)
		{
			for(int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
			{
				for(int k = 0; k < level_factory.towers.GetChild(i).GetChild(j).childCount; k++)
				{
					if(level_factory.towers.GetChild(i).GetChild(j).GetChild(k).gameObject.activeSelf)
					{
						level_factory.towers.GetChild(i).GetChild(j).GetChild(k).GetComponent<tower_controller>().ActivateBonus(bonus);
					}
				}
			}
		}
	}

	private void DeActivateBonus()
	{
		for(int i = 0; i < level_factory.towers.childCount; i++)
		{
			for(int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
			{
				for(int k = 0; k < level_factory.towers.GetChild(i).GetChild(j).childCount; k++)
				{
					if(level_factory.towers.GetChild(i).GetChild(j).GetChild(k).gameObject.activeSelf)
					{
						level_factory.towers.GetChild(i).GetChild(j).GetChild(k).GetComponent<tower_controller>().DeActivateBonus(bonus);
					}
				}
			}
		}
	}
}
