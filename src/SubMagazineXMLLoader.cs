/*
 * Reads the shop's price table from the Resources XML at magazine_info/magazine and passes each
 * section's values to its page: bonus prices, player ability parameters and per-tower prices.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SubMagazineXMLLoader : MonoBehaviour 
{
	public SubMagazineAbilityBonuses subMagazineAbilityBonus;
	public SubMagazinePlayerAbilityController subMagazinePlayer;
	public List<SubMagazineTowerController> subMagazinesTower;
	public int maxIdBonus;

	private void Start()
	{
		LoadSubMagazinesInfo();
	}

	private void LoadSubMagazinesInfo()
	{
		TextAsset xmlTextAsset = (TextAsset)Resources.Load("magazine_info/magazine", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();	
		// A null resolver keeps the parser from fetching external entities or DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xmlTextAsset.text);
		foreach(XmlElement xml in xmlDoc.SelectNodes("magazine/subMagazineBonus"))
		{
			List<int> prices = new List<int>();
			// Missing indexes are skipped, so later prices shift down. With only bonus_0 and
			// bonus_2 present, bonus_2's price ends up at index 1.
			for(int i = 0; i < maxIdBonus; i++)
			{
				if(xml.HasAttribute("bonus_" + i + "_price"))
				{
					prices.Add(int.Parse(xml.GetAttribute("bonus_" + i + "_price")));
				}
			}
			subMagazineAbilityBonus.SetParametrs(prices);
		}
		foreach(XmlElement xml in xmlDoc.SelectNodes("magazine/subMagazinePlayer"))
		{
			List<MagazineBonusParametrs> magazinePlayerParametrs = new List<MagazineBonusParametrs>();
			for(int i = 0; i < maxIdBonus; i++)
			{
				// Once bonus_i exists, its _price and _steps attributes are parsed as well and
				// must be integers.
				if(xml.HasAttribute("bonus_" + i))
				{
					magazinePlayerParametrs.Add(new MagazineBonusParametrs(int.Parse(xml.GetAttribute("bonus_" + i)),
																			int.Parse(xml.GetAttribute("bonus_" + i + "_price")),
																			int.Parse(xml.GetAttribute("bonus_" + i + "_steps"))));
				}
			}
			subMagazinePlayer.SetParametrs(magazinePlayerParametrs);
		}
		int countTower = 0;
		foreach(XmlElement xml in xmlDoc.SelectNodes("magazine/subMagazineTower"))
		{
			List<int> prices = new List<int>();
			for(int i = 0; i < maxIdBonus; i++)
			{
				if(xml.HasAttribute("bonus_" + i + "_price"))
				{
					prices.Add(int.Parse(xml.GetAttribute("bonus_" + i + "_price")));
				}
			}
			// Tower nodes are matched to subMagazinesTower in document order, so the list needs at
			// least as many entries as there are nodes.
			subMagazinesTower[countTower].SetParametrs(prices);
			countTower++;
		}
	}
}
