/*
 * Tower upgrade page of the shop: each bonus index can be bought once for its price, and buying
 * one unlocks the next by hiding its Lock object. SetParametrs must run before IncreaseBonus,
 * because it fills the prices and reads the owned steps from prefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SubMagazineTowerController : MonoBehaviour 
{
	public int idMagazine;
	public MagazineController magazine;
	private List<int> steps;
	public List<Text> pricesText;
	public List<GameObject> Lock;
	public Text magazineName;
	public Text thisMagazineName;

	private List<int> prices;

	private void OnEnable()
	{
		// On each enable, localizes this page's name again and copies the text and font into the
		// shared title.
		thisMagazineName.GetComponent<Localization>().Init();
		magazineName.text = thisMagazineName.text;
		magazineName.font = thisMagazineName.font;
	}

	private void LoadSteps()
	{
		steps = new List<int>();
		for(int i = 0; i < pricesText.Count; i++)
		{
			if(PrefManager.HasPref(PrefManager.TowerBonus, idMagazine, i))
			{
				if(Lock.Count > i + 1)
				{
					Lock[i + 1].SetActive(false);
				}
				steps.Add(PrefManager.GetIntPref(PrefManager.TowerBonus, idMagazine, i));
			}
			else
			{
				steps.Add(0);
			}
		}
	}

	public void IncreaseBonus(int id)
	{
		// The checks run left to right, so coins are spent only for a bonus that is unlocked and
		// not yet bought.
		if(!Lock[id].activeSelf && steps[id] != 1 && magazine.SetMoneyText(prices[id]))
		{
			GPSManager.TowerMagazine(id);
			if(Lock.Count > id + 1)
			{
				Lock[id + 1].SetActive(false);
			}
			steps[id] = 1;
			PrefManager.SetPref(PrefManager.TowerBonus, idMagazine, id, steps[id]);
			SetPricesText();
		}	
	}

	private void SetPricesText()
	{
		for(int i = 0; i < pricesText.Count; i++)
		{
			// A bought bonus, with step 1, shows a dash instead of its price.
			if(steps[i] < 1)
			{
				pricesText[i].text = prices[i].ToString();
			}
			else
			{
				pricesText[i].text = "-";
			}
		}
	}

	public void SetParametrs(List<int> prices)
	{
		this.prices = prices;
		LoadSteps();
		SetPricesText();
	}
}
