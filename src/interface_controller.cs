/*
 * Keeps the match-wide money, wave and life counters in static fields and writes them to the
 * top-panel labels. Each Text is found by a fixed path under "Interface Camera" on first use and
 * then cached. setMoney also adds any decrease in money to spendMoney. The component resets the
 * menu flags in Start and opens the pause menu on Escape unless a win or lose menu is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class interface_controller : MonoBehaviour
{
    /// <summary>
    /// These are looked up again whenever they compare equal to null, which a destroyed Unity
    /// object does after a scene reload.
    /// </summary>
    private static Text waveText = null;
    private static Text lifeText;
    private static Text moneyText;
    public static int money;
    public static int wave;
    public static int life;
    public static int maxWave;
    public static int spendMoney;
    public static int totalMoney;
    public GameObject menu;
    public GameObject winMenu;
    public GameObject loseMenu;

    void Start()
    {
        spendMoney = 0;
        WinGameMenu.IsShow = false;
        LoseGameMenu.IsShow = false;
        game_menu_interface.isGameMenuActive = false;
    }

    public static void setMoney(int money)
    {
        if (moneyText == null)
        {
            moneyText = GameObject.Find("Interface Camera").transform.Find("Canvas").Find("Panel_up").Find("money").Find("Text").GetComponent<Text>();
        }

        // Only decreases are counted: going from 120 to 80 adds 40 to spendMoney.
        if (money < interface_controller.money)
        {
            spendMoney += interface_controller.money - money;
        }

        interface_controller.money = money;
        moneyText.text = money.ToString();
    }
    public static void setWave(int wave)
    {
        if (waveText == null)
        {
             waveText = GameObject.Find("Interface Camera").transform.Find("Canvas").Find("Panel_up").Find("wave").Find("Text").GetComponent<Text>();
        }
        interface_controller.wave = wave;
        // Produces text such as "3/10", so maxWave must be set beforehand.
        waveText.text = wave.ToString() + "/" + maxWave;
    }
    public static void setLife()
    {
        if (lifeText == null)
        {
            lifeText = GameObject.Find("Interface Camera").transform.Find("Canvas").Find("Panel_up").Find("live").Find("Text").GetComponent<Text>();
        }
        lifeText.text = life.ToString();
        // At 10 lives or fewer, CallButton is invoked on every call, not only the first time.
        if (life <= 10)
        {
            //Отображение кнопки "Нужны жизни?"
            GameObject.Find("Interface Camera").transform.Find("Canvas").Find("Panel_up").Find("AddLiveNow").GetComponent<AddLiveButtonController>().CallButton();
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !winMenu.activeSelf && !loseMenu.activeSelf)
        {
            menu.SetActive(true);
        }
    }
}
