/*
 * Copies its own localized name into a shared header text on enable, stores a tower bonus value in
 * prefs, and passes integers to its bonus buttons by index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SubMagazineAbilityBonuses : MonoBehaviour
{
    public List<SubMagazineBonusButton> bonusButton;
    public Text magazineName;
    public Text myName;

    private void OnEnable()
    {
        // Init runs first so the copied text and font are already localized.
        myName.GetComponent<Localization>().Init();
        magazineName.text = myName.text;
        magazineName.font = myName.font;
    }

    /// <summary>
    /// Only Damage and Speed are stored; any other Bonuses value changes nothing.
    /// </summary>
    public static void SaveChanges(tower_controller.Bonuses bonus, int num)
    {
        switch (bonus)
        {
            case tower_controller.Bonuses.Damage:
                {
                    PrefManager.SetPref(PrefManager.BonusDamage, num);
                    break;
                }
            case tower_controller.Bonuses.Speed:
                {
                    PrefManager.SetPref(PrefManager.BonusAS, num);
                    break;
                }
        }
    }

    /// <summary>
    /// Entry i goes to button i, so parametrs needs at least as many entries as bonusButton.
    /// </summary>
    public void SetParametrs(List<int> parametrs)
    {
        for (int i = 0; i < bonusButton.Count; i++)
        {
            bonusButton[i].SetParametrs(parametrs[i]);
        }
    }
}
