/*
 * Runs the player ability upgrade shop. SetParametrs takes each bonus's increase, base price and
 * step cap, loads bought steps from prefs, derives current bonuses and next prices, and fills the
 * texts. IncreaseBonus spends money through the magazine, advances one step, saves step and bonus,
 * and redraws. All lists share one index, and SetParametrs must run before IncreaseBonus.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SubMagazinePlayerAbilityController : MonoBehaviour
{
    private List<MagazineBonusParametrs> parametrs;
    public List<Text> bonusText;
    public List<Text> pricesText;

    public Text magazineName;
    public Text thisMagazineName;

    private List<int> bonuses;
    private List<int> bonusPrices;
    private List<int> steps;

    public MagazineController magazine;

    /// <summary>
    /// Prices double per step up to step idStepsWithCoef, then grow by coefAfterSteps per step.
    /// </summary>
    private float coefAfterSteps = 1.2f;
    private int idStepsWithCoef = 4;

    private void OnEnable()
    {
        thisMagazineName.GetComponent<Localization>().Init();
        magazineName.text = thisMagazineName.text;
        magazineName.font = thisMagazineName.font;
    }

    private void LoadSteps()
    {
        steps = new List<int>();
        for (int i = 0; i < pricesText.Count; i++)
        {
            if (PrefManager.HasPref(PrefManager.PlayerSteps, i))
            {
                steps.Add(PrefManager.GetIntPref(PrefManager.PlayerSteps, i));
            }
            else
            {
                steps.Add(0);
                PrefManager.SetPref(PrefManager.PlayerSteps, i, 0);
            }
        }
    }

    private void LoadBonuses()
    {
        bonuses = new List<int>();
        bonusPrices = new List<int>();
        for (int i = 0; i < parametrs.Count; i++)
        {
            bonuses.Add(parametrs[i].increase * steps[i]);
            if (steps[i] <= idStepsWithCoef)
            {
                // Base price 100 at step 3 gives 100 * 2^3 = 800.
                bonusPrices.Add((int)(parametrs[i].price * Mathf.Pow(2, steps[i])));
            }
            else
            {
                // Base price 100 at step 5 gives 100 * 16 * 1.2 = 1920.
                bonusPrices.Add((int)(parametrs[i].price * Mathf.Pow(2, idStepsWithCoef) * Mathf.Pow(coefAfterSteps, steps[i] - idStepsWithCoef)));
            }
        }
    }

    public void IncreaseBonus(int id)
    {
        // Nothing happens at the step cap or when SetMoneyText returns false.
        if (steps[id] < parametrs[id].steps)
        {
            if (magazine.SetMoneyText(bonusPrices[id]) == true)
            {
                bonuses[id] += parametrs[id].increase;
                // Tested before the increment, so a step 3 price of 800 doubles to 1600, and from
                // step 4 it is multiplied by 1.2.
                if (steps[id] < idStepsWithCoef)
                {
                    bonusPrices[id] *= 2;
                }
                else
                {
                    bonusPrices[id] = (int)(bonusPrices[id] * coefAfterSteps);
                }
                steps[id]++;
                PrefManager.SetPref(PrefManager.PlayerSteps, id, steps[id]);
                PrefManager.SetPref(PrefManager.PlayerBonus, id, bonuses[id]);
                SetBonusText();
                SetPricesText();
            }
        }
    }

    private void SetBonusText()
    {
        for (int i = 0; i < bonusText.Count; i++)
        {
            if (steps[i] < parametrs[i].steps)
            {
                // Shows the bonus after the next purchase: current bonus plus one increase.
                bonusText[i].text = "+ " + (bonuses[i] + parametrs[i].increase).ToString() + "%";
            }
            else
            {
                bonusText[i].text = "- MAX";
                GPSManager.MagazineMaxBonus();
            }
        }
    }

    private void SetPricesText()
    {
        for (int i = 0; i < pricesText.Count; i++)
        {
            if (steps[i] < parametrs[i].steps)
            {
                pricesText[i].text = bonusPrices[i].ToString();
            }
            else
            {
                pricesText[i].text = "-";
            }
        }
    }

    private void SaveBaseText()
    {
        for (int i = 0; i < bonusText.Count; i++)
        {
        }
    }

    public void SetParametrs(List<MagazineBonusParametrs> parametrs)
    {
        this.parametrs = parametrs;
        // LoadBonuses reads steps, so LoadSteps must run first.
        LoadSteps();
        LoadBonuses();
        SaveBaseText();
        SetBonusText();
        SetPricesText();
    }
}
