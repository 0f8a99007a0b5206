/*
 * Runs the in-game pause menu. While its object is active, it disables the gameplay control
 * buttons, sets a shared static flag and clears GameParametrs.ISPLAY; deactivating it re-enables
 * the buttons. Resuming picks the speed to restore from which of the play and acsOn buttons is
 * showing. The music and effect toggles flip the GameParametrs flags, save them through
 * PrefManager and tint their icons with chooseColor while off. A rewarded ad stores the requested
 * bonus type in a field, and the ad result callback later reads it to grant lives or money.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Advertisements;

public class game_menu_interface : MonoBehaviour
{
    public Button pause;
    public Button play;
    public Button acsOn;
    public Button acsOff;
    public Button settings;
    public Button start;
    public Image sound;
    public Image effect;
    public Color chooseColor;
    public AudioMixer audio;
    public FadeController fade;
    /// <summary>
    /// Static, so other scripts can read it without a reference; interface_controller sets it back
    /// to false in Start because static values outlive a scene reload.
    /// </summary>
    public static bool isGameMenuActive = false;

    /// <summary>
    /// Set by PromoForBonus before the ad is shown and read later in HandleShowResult; only 0 and 1
    /// grant anything.
    /// </summary>
    private int typePromo;//0 - live, 1- money

    public GameObject promoMoney;
    public GameObject promoLives;
    /// <summary>
    /// Counts the remaining rewarded views for each bonus; the matching promo object is hidden when
    /// the count drops to exactly zero.
    /// </summary>
    public int numMoneyPromo;
    public int numLivesPromo;

    void OnEnable()//вызывается при активации gameMenu on
    {
        pause.enabled = false;
        play.enabled = false;
        acsOn.enabled = false;
        acsOff.enabled = false;
        settings.enabled = false;
        start.enabled = false;
        isGameMenuActive = true;

        // Only the muted state is painted here; white is restored solely by muteMusic and
        // muteEffect.
        if (!GameParametrs.ISSOUND)
        {
            sound.color = chooseColor;
        }

        if (!GameParametrs.ISEFFECT)
        {
            effect.color = chooseColor;
        }

        // Play always stops when the menu opens; resumeGame decides whether to start it again.
        GameParametrs.ISPLAY = false;
    }
    void OnDisable()//вызывается при активации gameMenu off
    {
        pause.enabled = true;
        play.enabled = true;
        acsOn.enabled = true;
        acsOff.enabled = true;
        settings.enabled = true;
        start.enabled = true;
        isGameMenuActive = false;
    }
    public void resumeGame()
    {
        // Deactivating this object runs OnDisable, which re-enables the buttons before the play
        // state is set below.
        this.gameObject.SetActive(false);
        // The visible button stands for the state before pausing: if play is showing, the game
        // stays stopped; if acsOn is showing, time scale 2.0 is used; otherwise normal speed 1.0.
        if (play.gameObject.activeSelf)
        {
            GameParametrs.ISPLAY = false;
        }
        else
        if (acsOn.gameObject.activeSelf)
        {
            camera_controller.SetTimeScale(2.0f);
            GameParametrs.ISPLAY = true;
        }
        else
        {
            camera_controller.SetTimeScale(1.0f);
            GameParametrs.ISPLAY = true;
        }
    }
    public void restartGame()
    {
        // Proceeds only when FadeController.isClose is true; time scale is reset to 1 first, so a
        // paused or sped-up game does not carry its speed into the next scene.
        if (FadeController.isClose)
        {
            camera_controller.SetTimeScale(1.0f);
            StartCoroutine(fade.StartSwitch(SceneSwitcher.magazineSceneName));
        }
    }
    public void exitGame()
    {
        if (FadeController.isClose)
        {
            camera_controller.SetTimeScale(1.0f);
            StartCoroutine(fade.StartSwitch(SceneSwitcher.chooseSceneName));
        }
    }
    public void muteMusic()
    {
        // The else branch covers every other case, so each call flips the state, saving 1 or 0 and
        // switching the AudioSource on the object named Sound Track, which is searched by name on
        // each call.
        if (GameParametrs.ISSOUND)
        {
            sound.color = chooseColor;
            GameParametrs.ISSOUND = false;
            PrefManager.SetPref(PrefManager.SoundMusic, 0);
            GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled = false;
        }
        else if (!GameParametrs.ISSOUND)
        {
            sound.color = Color.white;
            GameParametrs.ISSOUND = true;
            PrefManager.SetPref(PrefManager.SoundMusic, 1);
            GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled = true;
        }
    }
    public void muteEffect()
    {
        // Only the flag, the icon and the preference change here; no audio component is touched.
        if (GameParametrs.ISEFFECT)
        {
            effect.color = chooseColor;
            GameParametrs.ISEFFECT = false;
            PrefManager.SetPref(PrefManager.SoundEffect, 0);
        }
        else if (!GameParametrs.ISEFFECT)
        {
            effect.color = Color.white;
            GameParametrs.ISEFFECT = true;
            PrefManager.SetPref(PrefManager.SoundEffect, 1);
        }
    }
    /// <summary>
    /// Show returns before the ad ends; the reward is granted in HandleShowResult using the
    /// typePromo stored here.
    /// </summary>
    public void PromoForBonus(int type)
    {
        ShowOptions so = new ShowOptions();
        typePromo = type;
        so.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", so);
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                switch (typePromo)
                {
                    case 0:
                        // Adds two lives, so 5 becomes 7; setLife then refreshes the label.
                        interface_controller.life += 2;
                        interface_controller.setLife();
                        numLivesPromo--;
                        if (numLivesPromo == 0)
                        {
                            promoLives.SetActive(false);
                        }
                        // Each finished view raises the saved watch counter by one and reports the
                        // new total.
                        PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD) + 1);
                        GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
                        break;
                    case 1:
                        // Adds 50 through setMoney; because the amount rises, spendMoney is not
                        // changed.
                        interface_controller.setMoney(50 + interface_controller.money);
                        numMoneyPromo--;
                        if (numMoneyPromo == 0)
                        {
                            promoMoney.SetActive(false);
                        }
                        PrefManager.SetPref(PrefManager.NumWatchAD, PrefManager.GetIntPref(PrefManager.NumWatchAD) + 1);
                        GPSManager.ReportToAdWatchNumTable(PrefManager.GetIntPref(PrefManager.NumWatchAD));
                        break;
                }
                // Reward the player.
                break;
            // Skipped and failed views grant nothing and leave the counters as they are.
            case ShowResult.Skipped:
                // Do not reward the player.
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
