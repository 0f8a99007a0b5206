using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The level's HUD and menus: pause and speed, the game menu, the camera, battle boosts, and the
/// win and lose menus.
/// </summary>
public class CombatMenuTests : GameTest
{
    /// <summary>
    /// Initializes and activates the Play Games platform, then authenticates the local user with a
    /// callback that ignores the result. The returned instance records the scores and achievement
    /// progress that the tests assert on.
    /// </summary>
    static PlayGamesPlatform SignIn()
    {
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform games = PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ok => { });
        return games;
    }

    /// <summary>
    /// Resets the ad host before initializing it, so each test starts its ad state afresh.
    /// </summary>
    static void AdsReady()
    {
        Advertisement.HostReset();
        Advertisement.Initialize("game");
    }

    /// <summary>
    /// Steps the engine until the active scene has the given name or RunUntil's limit of 2 runs
    /// out, and returns whether the name was reached. Scene changes from menu buttons are checked
    /// by waiting, not at once.
    /// </summary>
    static bool SceneReached(string name)
    {
        return EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == name, 2);
    }

    [Fact]
    public void Pause_holds_the_battle_and_the_speed_button_doubles_time()
    {
        LoadStage(0);
        // A tank with speed 1 moves, so its position shows whether the battle is running.
        Transform tank = CombatTests.Tank(new Vector3(-800, 0), 100, 1).transform;
        game_interface game = LevelScene.Game;

        game.pauseGame();
        Vector3 at = tank.position;
        // While the game is paused, half a second of engine time must leave the tank where it was.
        EngineHost.RunFor(0.5f);
        Assert.Equal(at, tank.position);
        game.playGame();
        EngineHost.RunFor(0.5f);
        Assert.NotEqual(at, tank.position);

        // The speed button sets timeScale to 2 and fixedDeltaTime to 1/120, checked to five
        // decimals.
        game.acselGame();
        Assert.Equal(2, Time.timeScale);
        Assert.Equal(1f / 120, Time.fixedDeltaTime, 5);
        // Paused and resumed, the game keeps the speed that the button shows.
        game.pauseGame();
        game.playGame();
        Assert.Equal(2, Time.timeScale);
        // A second press returns timeScale to 1, so the button toggles.
        game.acselGame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_game_menu_pauses_mutes_pays_for_ads_resumes_and_exits()
    {
        // The game menu's ad and leaderboard calls need both services set up before the stage
        // loads.
        AdsReady();
        SignIn();
        // Sound and effects start on, so the first mute of each turns it off.
        GameParametrs.ISSOUND = true;
        GameParametrs.ISEFFECT = true;
        LoadStage(0);
        // Escape opens the game menu; the 0.04 s run lets a frame handle the key.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFor(0.04f);
        GameObject menu = LevelScene.GameMenu;
        game_menu_interface gm = menu.GetComponent<game_menu_interface>();
        Assert.True(menu.activeSelf);
        Assert.True(game_menu_interface.isGameMenuActive);
        Assert.False(GameParametrs.ISPLAY);
        Assert.False(gm.start.enabled);

        // Muting music disables the "Sound Track" AudioSource, and both mutes store 0 in their
        // prefs.
        gm.muteMusic();
        gm.muteEffect();
        Assert.False(GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PrefManager.GetIntPref(PrefManager.SoundMusic));
        Assert.Equal(0, PrefManager.GetIntPref(PrefManager.SoundEffect));
        // A second muteMusic turns the track back on.
        gm.muteMusic();
        Assert.True(GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled);

        // Together the two ad rewards raise lives from 20 to 22 and money from 300 to 350. Each
        // reward hides its offer, and the ad-watch leaderboard receives 2, one for each ad.
        gm.PromoForBonus(0);
        gm.PromoForBonus(1);
        Assert.Equal(22, interface_controller.life);
        Assert.Equal("22", LevelScene.HudText("live"));
        Assert.Equal(350, interface_controller.money);
        Assert.False(gm.promoLives.activeSelf);
        Assert.False(gm.promoMoney.activeSelf);
        Assert.Equal(2, PlayGamesPlatform.Instance.ReportedScores["LEADERBOARD_AD_WATCH_NUM"]);

        // resumeGame hides the menu, turns play back on and re-enables the start button.
        gm.resumeGame();
        Assert.False(menu.activeSelf);
        Assert.True(GameParametrs.ISPLAY);
        Assert.True(gm.start.enabled);

        // The menu is reopened from the game before exiting, and exiting leads to the choose
        // scene.
        LevelScene.Game.callMenu();
        gm.exitGame();
        Assert.True(SceneReached(SceneSwitcher.chooseSceneName));
        // muteEffect cleared this static flag, and setting it back keeps effects on for the tests
        // that follow.
        GameParametrs.ISEFFECT = true;
    }

    [Fact]
    public void Two_fingers_zoom_the_camera_and_one_finger_pans_it_inside_the_map()
    {
        LoadStage(0);
        Camera cam = Camera.main;
        // The stage opens with an orthographic size of 540.
        Assert.Equal(540, cam.orthographicSize);

        // Two fingers 280 px apart, each moving 50 px outward in one frame, change the size to
        // 420.
        EngineHost.SetTouches(
            new Touch { position = new Vector2(500, 360), deltaPosition = new Vector2(-50, 0), phase = TouchPhase.Moved },
            new Touch { position = new Vector2(780, 360), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved });
        EngineHost.Frame();
        Assert.Equal(420, cam.orthographicSize, 2);

        // One finger goes down at x 640, then slides left 100 px a frame to 240, 400 px in all.
        // This pans the view to the right until the clamp holds it at 960 − 746.7 ≈ 213.3.
        EngineHost.SetTouches(new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began });
        EngineHost.Frame();
        for (int i = 0; i < 5; i++)
        {
            EngineHost.SetTouches(new Touch { position = new Vector2(640 - 100 * i, 360), phase = TouchPhase.Moved });
            EngineHost.Frame();
        }
        // The view (420 x 16/9 wide) stops at the map's right edge, x = 960.
        Assert.Equal(960 - 420 * 16f / 9, cam.transform.position.x, 1);
    }

    [Fact]
    public void A_battle_boost_doubles_tower_damage_for_a_while_and_is_spent()
    {
        // Two boosts are stored, and one press spends one.
        PrefManager.SetPref(PrefManager.BonusDamage, 2);
        SignIn();
        LoadStage(0);
        tower_controller tower = Tower(0, new Vector3(0, 200));
        SpecialBonusButton button = LevelScene.BonusButton(tower_controller.Bonuses.Damage);

        // Clicking the button's screen point uses a boost. The tower's damage amount goes from
        // 10/160 to 20/160, the count drops from 2 to 1 in prefs and on the button, and the
        // bonus-button achievement is reported.
        EngineHost.Click(LevelScene.ScreenPoint(button.transform.position));
        EngineHost.RunFor(0.04f);
        Assert.Equal(20f / 160, tower.getDamageAmount(), 4);
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.BonusDamage));
        Assert.Equal("1", button.numBonusText.text);
        Assert.True(PlayGamesPlatform.Instance.ReportedProgress.ContainsKey("ACHIEVEMENT_BONUS_BUTTON"));

        // A second press during the boost does nothing.
        EngineHost.Click(LevelScene.ScreenPoint(button.transform.position));
        EngineHost.RunFor(0.04f);
        Assert.Equal("1", button.numBonusText.text);

        // Once timeReloading has passed, the boost ends, damage returns to 10/160 and the reload
        // image is full.
        EngineHost.RunFor(button.timeReloading);
        Assert.Equal(10f / 160, tower.getDamageAmount(), 4);
        Assert.Equal(1, button.reloadImage.fillAmount, 4);
    }

    [Fact]
    public void Winning_pays_scores_saves_progress_and_towers_reports_and_offers_an_ad_bonus()
    {
        AdsReady();
        PlayGamesPlatform games = SignIn();
        // Difficulty 1 gives the (3 − 1) = 2 factor in the win pay.
        GameParametrs.DIFFICULT = 1;
        LoadStage(0);
        Tower(0, new Vector3(0, 200));
        // Setting money to 200 counts as 100 spent of the stage's 300.
        interface_controller.setMoney(200);
        WinGameMenu win = LevelScene.WinMenu.GetComponent<WinGameMenu>();

        // Worked through, the pay is 10 × 20 × 2 = 400 and the score is (1010 − 100) × 20 × 30 =
        // 910 × 600 = 546000. The win also stores the score, the difficulty, the unlock and the
        // count of the one tower built.
        win.Win();
        Assert.True(LevelScene.WinMenu.activeSelf);
        Assert.False(win.start.enabled);
        // 10 x 20 lives x (3 - difficulty 1); score (2 x 505 income - 100 spent) x 20 lives x 30.
        Assert.Equal("400", win.moneyText.text);
        Assert.Equal("546000", win.scoreText.text);
        Assert.Equal(400, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        Assert.Equal(546000, PrefManager.GetIntPref(PrefManager.LevelStageScore, 0, 0));
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.LevelStageDiff, 0, 0));
        Assert.True(PrefManager.HasPref(PrefManager.UnlockStage));
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.TowerNumAfterStage, 0, 0));
        Assert.Equal(546000, games.ReportedScores["LEADERBOARD_LEVEL_0_STAGE_0"]);
        Assert.True(games.ReportedProgress.ContainsKey("ACHIEVEMENT_FIRST_WIN"));
        Assert.True(games.ReportedProgress.ContainsKey("ACHIEVEMENT_DIFFICULTY_1"));

        // PromoBonus adds 100 to the stored money, taking it from 400 to 500.
        win.PromoBonus();
        Assert.Equal(500, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        Assert.Equal(" + 100", win.bonusMoneyText.text);

        // A stage won before pays half.
        win.Win();
        // Half of 400 is 200, so the stored money goes from 500 to 700.
        Assert.Equal(700, PrefManager.GetIntPref(PrefManager.MagazineMoney));

        // Leaving for the choose scene leaves timeScale at 1.
        win.CallChooseMenu();
        Assert.True(SceneReached(SceneSwitcher.chooseSceneName));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void At_no_lives_an_ad_gives_a_second_life_and_restart_goes_to_the_shop()
    {
        AdsReady();
        LoadStage(0);
        GameObject lose = LevelScene.LoseMenu;
        LoseGameMenu menu = lose.GetComponent<LoseGameMenu>();
        // With lives at 0, activating the lose menu stops play and disables the start button.
        interface_controller.life = 0;
        lose.SetActive(true);   // as the last enemy at the road's end does
        Assert.False(GameParametrs.ISPLAY);
        Assert.False(menu.start.enabled);

        // The second-life ad hides the menu and resumes play. It sets the HUD lives to 5, hides
        // its own button and counts one watched ad in prefs.
        menu.GetSecondLive();
        Assert.False(lose.activeSelf);
        Assert.False(LoseGameMenu.IsShow);
        Assert.True(GameParametrs.ISPLAY);
        Assert.Equal("5", LevelScene.HudText("live"));
        Assert.False(menu.secondLife.gameObject.activeSelf);
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.NumWatchAD));

        // Restart from the reopened menu goes to the shop scene, magazineSceneName.
        lose.SetActive(true);
        menu.Restart();
        Assert.True(SceneReached(SceneSwitcher.magazineSceneName));
    }

    [Fact]
    public void With_few_lives_the_add_lives_button_shows_once_and_its_ad_gives_three()
    {
        AdsReady();
        LoadStage(0);
        // The add-lives button under Panel_up starts hidden at 20 lives.
        GameObject button = LevelScene.Canvas.Find("Panel_up/AddLiveNow").gameObject;
        Assert.False(button.activeSelf);

        // At 9 lives, setLife shows the button. Its ad adds three lives (9 to 12) and hides it.
        interface_controller.life = 9;
        interface_controller.setLife();
        Assert.True(button.activeSelf);
        button.GetComponent<AddLiveButtonController>().ShowPromo();
        Assert.Equal("12", LevelScene.HudText("live"));
        Assert.False(button.activeSelf);

        // At 8 lives the button stays hidden, so it is offered only once.
        interface_controller.life = 8;
        interface_controller.setLife();
        Assert.False(button.activeSelf);
    }
}
