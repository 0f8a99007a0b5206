/*
 * Shop entry for one kind of tower bonus. It shows the owned count from prefs and a price handed
 * in by SetParametrs. A charge is added either by spending coins through MagazineController or by
 * watching a rewarded ad. Texts refresh on enable and whenever the app regains focus, so changes
 * made elsewhere show up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class SubMagazineBonusButton : MonoBehaviour 
{
	public tower_controller.Bonuses bonus;
	public int startNumBonus;
	public Text numText, priceText;
	public int idAbility;
	private int price;
	public MagazineController magazine;

	private void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus)
		{
			SetNumText();
			SetPriceText();
		}
	}

	private void OnEnable()
	{
		SetNumText();
		SetPriceText();
	}

	public void BuyAbilityBonus()
	{
		// SetMoneyText both checks the balance and deducts the price, so the count rises only
		// after the price has actually been paid.
		if(magazine.SetMoneyText(price))
		{
			switch(bonus)
			{
				case tower_controller.Bonuses.Damage:
				PrefManager.SetPref(PrefManager.BonusDamage, PrefManager.GetIntPref(PrefManager.BonusDamage) + 1);
				break;

				case tower_controller.Bonuses.Speed:
				PrefManager.SetPref(PrefManager.BonusAS, PrefManager.GetIntPref(PrefManager.BonusAS) + 1);
				break;
			}
			SetNumText();
		}
	}

	public void PromoForAbilityBonus()
	{
		ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
	}
	
	/// <summary>
	/// Only a finished ad gives a reward. The bonus is chosen by idAbility, 0 for damage and 1 for
	/// speed, not by the bonus field, and each reward also raises and reports the watch count.
	/// Skipped or failed ads just refresh the texts.
	/// </summary>
	void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
				switch(idAbility)
				{
					case 0:
						PrefManager.SetPref(PrefManager.BonusDamage, PrefManager.GetIntPref(PrefManager.BonusDamage) + 1);
						PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD) + 1);
						GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
						break;
					case 1:
						PrefManager.SetPref(PrefManager.BonusAS, PrefManager.GetIntPref(PrefManager.BonusAS) + 1);
						PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD) + 1);
						GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
						break;
				}
				break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
				break;
        }
		SetNumText();
		SetPriceText();
    }

	private void SetPriceText()
	{
		priceText.text = price.ToString();
	}

	/// <summary>
	/// A missing pref is seeded with startNumBonus, so the first display also stores the starting
	/// charges.
	/// </summary>
	private void SetNumText()
	{
		switch(bonus)
		{
			case tower_controller.Bonuses.Damage:
			if(PrefManager.HasPref(PrefManager.BonusDamage))
			{
				numText.text = PrefManager.GetIntPref(PrefManager.BonusDamage).ToString();
			}
			else
			{
				numText.text = startNumBonus.ToString();
				PrefManager.SetPref(PrefManager.BonusDamage, startNumBonus);
			}	
			break;

			case tower_controller.Bonuses.Speed:
			if(PrefManager.HasPref(PrefManager.BonusAS))
			{
				numText.text = PrefManager.GetIntPref(PrefManager.BonusAS).ToString();
			}
			else
			{
				numText.text = startNumBonus.ToString();
				PrefManager.SetPref(PrefManager.BonusAS, startNumBonus);
			}
			break;
		}
	}

	public void SetParametrs(int price)
	{
		this.price = price;
		SetPriceText();
	}
}
