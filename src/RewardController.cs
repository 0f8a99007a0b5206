using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class RewardController : MonoBehaviour {

    #region Поля

    public Text daysText;

    public Text moneyText;

    public Text bonusDamageText;

    public Animator animatorReward;

    private int day;

    private int money;

    private int dmg;

    public int maxDays;

    public int bonusMoney;

    public int bonusDmg;
    #endregion
    #region Функции системы
    // Use this for initialization
    void Start()
    {
        // The panel stays hidden unless a consecutive-day visit is detected; first launch only
        // seeds the save keys.
        gameObject.SetActive(false);
        if (PrefManager.HasPref(PrefManager.DaysPlay) == false)
        {

            PrefManager.SetPref(PrefManager.DaysPlay, 1);
            PrefManager.SetPref(PrefManager.LastDateVisit, System.DateTime.Now.ToString());
            PrefManager.SetPref(PrefManager.RewardBonusDmg, 0);
            PrefManager.SetPref(PrefManager.RewardBonusMoney, 0);


        }
        else
        {
            GetRewards();
        }

    }

    void GetRewards()
    {
        //Текущая дата
        System.DateTime dt = System.DateTime.Now;
        // The stored date is written with DateTime.ToString and parsed back with
        // Convert.ToDateTime, both under the current culture.
        System.TimeSpan span = dt - System.Convert.ToDateTime(PrefManager.GetStringPref(PrefManager.LastDateVisit));
        //Если с последнего визита прошло от одних до двух суток
        if (span.TotalHours > 24 && span.TotalHours < 48)
        {
            //Активируем панель
            gameObject.SetActive(true);
            // дней +1
            day = PrefManager.GetIntPref(PrefManager.DaysPlay) + 1;
            PrefManager.SetPref(PrefManager.DaysPlay, day);
            // Отправляем число дней подряд в таблицу
            GPSManager.ReportToRewardTable(day);
            //Панель: Дней подряд
            daysText.text = day.ToString();
            // The shown day count is not capped; only the bonus is. With bonusMoney 5 and maxDays
            // 7, day 9 gives 5 * 6 = 30%.
            if (day > maxDays) { day = maxDays; }
            //Проценты бонуса деняг
            money = bonusMoney * (day - 1);
            //Проценты бонуса урона
            dmg = bonusDmg * (day - 1);
            //Панель бонуса деняг
            moneyText.text = ": +" + money.ToString() + "%";
            //Панель бонуса урона
            bonusDamageText.text = ": +" + dmg.ToString() + "%";
            // Stored values are percentages, not multipliers; day 1 always yields 0.
            PrefManager.SetPref(PrefManager.RewardBonusMoney, money);
            PrefManager.SetPref(PrefManager.RewardBonusDmg, dmg);

        }
        // The visit date only moves forward after a full day, so several visits within 24 hours
        // keep measuring from the same point.
        if (span.TotalHours > 24)
        {
            //Записываем в точку сохранения текущую дату
            PrefManager.SetPref(PrefManager.LastDateVisit, dt.ToString());
        }
        // Runs after the date update, so a long absence resets the streak but still starts a new
        // measuring point.
        if (span.TotalHours > 48)
        {
            //Если не заходили дольше третьего дня, обенуляем точку сохранения

            PrefManager.SetPref(PrefManager.DaysPlay, 1);
            PrefManager.SetPref(PrefManager.RewardBonusDmg, 0);
            PrefManager.SetPref(PrefManager.RewardBonusMoney, 0);

        }



    }
    //Кнопка закрытия панели
    public void Close()
    {
        // The animation is expected to call OFFPanel when it ends.
        animatorReward.SetBool("Close", true);
    }
    //После анимации закрытия
    public void OFFPanel()
    {
        gameObject.SetActive(false);
    }
    void Update()
    {
        // The Android back button maps to Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Close();
        }
    }
    #endregion
}
