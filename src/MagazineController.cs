/*
 * Keeps the shop's coin balance in static fields and shows it in the text under the Player Money
 * object. At Start the balance is restored from prefs, or seeded from startMoney and saved when no
 * pref exists yet. Purchases spend coins through SetMoneyText.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagazineController : MonoBehaviour 
{
	
	public static int money;
	public int startMoney;
	public static Text moneyText;
	public FadeController fade;

	private void Start()
	{
		moneyText = GameObject.Find("Player Money").transform.GetChild(0).GetComponent<Text>();
		if(PrefManager.HasPref(PrefManager.MagazineMoney))
		{
			money = PrefManager.GetIntPref(PrefManager.MagazineMoney);
		}
		else
		{
			money = startMoney;
			PrefManager.SetPref(PrefManager.MagazineMoney, money);
		}
		SetMoneyText(0);
	}

	public static void RefrashMoneyAfterAD()
	{
		money = PrefManager.GetIntPref(PrefManager.MagazineMoney);
		moneyText.text = money.ToString();
	}

	/// <summary>
	/// Spends only when the balance covers the price. With 500 coins, 600 returns false and changes
	/// nothing, while 200 leaves 300, which is shown and saved. Passing zero just refreshes the
	/// text and the pref.
	/// </summary>
	public bool SetMoneyText(int moneyBuy)
	{
		if(moneyBuy > money)
		{
			return false;
		}
		else
		{
			money -= moneyBuy;
			moneyText.text = money.ToString();
			PrefManager.SetPref(PrefManager.MagazineMoney, money);
			return true;
		}
	}

	public void LoadGame()
	{
		if(FadeController.isClose)
		{
			StartCoroutine(fade.StartSwitch(SceneSwitcher.preloadSceneName));
		}
	}
}
