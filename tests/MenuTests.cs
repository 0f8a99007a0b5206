/*
 * Drives the menu scenes through EngineHost: boot, main menu, settings, cloud saves, level choice,
 * daily reward, rate popups and tips. EngineHost advances frames and time, injects key presses and
 * clicks, and records opened URLs, logged errors and quit calls. MenuTest's constructor puts Play
 * Games, the social platform, the fade flag and the sound flags back to a known state. Its helpers
 * load a scene and run a frame, boot to the main menu, sign in, press Back or tap a component.
 * Each test writes prefs first, then loads or boots the scene expected to read them, and checks
 * prefs, scene objects found through MenuScene, and the calls recorded by
 * PlayGamesPlatform.Instance and Advertisement.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene loading and sign-in shared by the menu tests.</summary>
public abstract class MenuTest : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and resets static
    /// state that would otherwise carry over from the previous test.
    /// </summary>
    protected MenuTest()
    {
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        // A Local platform leaves Social.localUser signed out, which the signed-out tests rely on;
        // tests that need Play Games activate it through SignIn or the boot.
        Social.Active = new Local();
        // The fade flag starts at true, the value the tests expect again once a fade has finished.
        FadeController.isClose = true;
        // Both sound flags start on, so a false read after a boot shows that the flag was restored
        // from prefs.
        GameParametrs.ISSOUND = true;
        GameParametrs.ISEFFECT = true;
    }

    /// <summary>
    /// This is a property rather than a stored name, so RunUntil predicates read the active scene
    /// afresh on each frame.
    /// </summary>
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static void Load(string scene)
    {
        // A load takes effect on a later frame, so one frame is run before the caller inspects the
        // new scene's objects.
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
    }

    /// <summary>Starts the game at its first scene and runs until the main menu is up.</summary>
    protected static void Boot()
    {
        // The start scene moves on to the main menu by itself; the test fails if that has not
        // happened within a limit of 5.
        SceneManager.LoadScene(SceneSwitcher.startSceneName);
        Assert.True(EngineHost.RunUntil(() => Scene == SceneSwitcher.mainMenuSceneName, 5));
        // One more frame lets the main menu's objects start before the caller checks them.
        EngineHost.Frame();
    }

    protected static void SignIn()
    {
        // Makes Play Games the active social platform. The callback is null, so the result is read
        // later through Social.localUser.authenticated.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(null);
    }

    protected static void Back()
    {
        // Escape is the key the menus treat as Back. The short run lets their per-frame handlers
        // see it and react.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFor(0.06f);
    }

    protected static void Tap(Component c)
    {
        // Clicks at the component's screen position, so the tap goes through the same input path
        // as a player's. The 0.06 of run time lets the click be handled.
        EngineHost.Click(MenuScene.ScreenPoint(c));
        EngineHost.RunFor(0.06f);
    }

    /// <summary>
    /// activeSelf is the object's own flag, so it can be true even when a parent is inactive.
    /// </summary>
    protected static bool Active(string path) { return MenuScene.At(path).activeSelf; }
}

public class MenuBootTests : MenuTest
{
    [Fact]
    public void LoadGame_restores_sound_resets_prices_inits_ads_signs_in_and_fades_to_the_main_menu()
    {
        // HostReset leaves ads uninitialised, so the check at the end shows that the boot itself
        // initialised them.
        Advertisement.HostReset();
        // Music is off and effects are on, so the two flags get different expected values and a
        // swap between them would show.
        PrefManager.SetPref(PrefManager.SoundMusic, 0);
        PrefManager.SetPref(PrefManager.SoundEffect, 1);
        // Slots 0 and 2 start with prices. After the boot, slot 0 and the never-set slot 6 read
        // "ERROR", while slot 2 keeps "$2".
        PrefManager.SetPref(PrefManager.StringItemDonate, 0, "$1");
        PrefManager.SetPref(PrefManager.StringItemDonate, 2, "$2");

        Boot();

        Assert.False(GameParametrs.ISSOUND);
        Assert.True(GameParametrs.ISEFFECT);
        Assert.Equal("ERROR", PrefManager.GetStringPref(PrefManager.StringItemDonate, 0));
        Assert.Equal("ERROR", PrefManager.GetStringPref(PrefManager.StringItemDonate, 6));
        Assert.Equal("$2", PrefManager.GetStringPref(PrefManager.StringItemDonate, 2));
        Assert.True(Advertisement.isInitialized);
        Assert.True(Social.localUser.authenticated);
        // One boot counts one session and reports a visit score of 1.
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.NumSessions));
        Assert.Equal(1, PlayGamesPlatform.Instance.ReportedScores["LEADERBOARD_VISITS"]);
        Assert.True(FadeController.isClose);
        // Errors holds what the engine logged as errors during the run; an empty list is part of a
        // passing boot.
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LoadPlugins_signs_in_and_counts_a_visit()
    {
        // LoadPlugins on its own, with no scene loaded, is enough: one frame after it is added,
        // the user is signed in and one session is counted.
        new GameObject("Plugins").AddComponent<LoadPlugins>();
        EngineHost.Frame();

        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.NumSessions));
    }
}

public class MenuMainTests : MenuTest
{
    [Fact]
    public void Main_menu_opens_panels_leaderboards_and_links_quits_on_Back_and_continues_to_level_choice()
    {
        // Signs in first, because the leaderboard and ratings checks below need a signed-in user;
        // compare the signed-out test further down.
        SignIn();
        Load(SceneSwitcher.mainMenuSceneName);
        main_menu_controller menu = MenuScene.Get<main_menu_controller>("Canvas/Main");
        Animator canvas = MenuScene.CanvasAnimator;

        // The three panels are opened without closing any between them, so all three animator
        // flags are expected to be set together.
        menu.callSettingsMenu();
        menu.callCloudMenu();
        menu.callAuthorsMenu();
        Assert.True(canvas.GetBool("ShowSettings") && canvas.GetBool("ShowCloud") && canvas.GetBool("ShowAuthors"));
        // Each panel's own backToMainMenu closes it, here in the reverse of the opening order.
        MenuScene.Get<AboutMenuController>("Canvas/Authors").backToMainMenu();
        MenuScene.Get<cloud_menu_controller>("Canvas/Cloud").backToMainMenu();
        MenuScene.Get<settings_menu_controller>("Canvas/Settings").backToMainMenu();

        menu.ShowLeaderboardUI();
        MenuScene.Get<RatingsController>("Canvas/Ratings").ShowNumSessionsUI();
        // ShownUI records each shown screen as "leaderboard:" plus an id. The main menu's call
        // gives no id, and the ratings panel gives the sessions leaderboard id.
        Assert.Equal(new[] { "leaderboard:", "leaderboard:LEADERBOARD_ID_NUM_SESSIONS" }, PlayGamesPlatform.Instance.ShownUI);
        // By this point a total-money score of 0 is expected to have been reported.
        Assert.Equal(0, PlayGamesPlatform.Instance.ReportedScores["LEADERBOARD_TOTAL_MONEY"]);
        menu.FBPromo();
        menu.OtherGames();
        // FBPromo and OtherGames each open one link, and the second is expected to contain
        // "developer".
        Assert.Equal(2, EngineHost.OpenedUrls.Count);
        Assert.Contains("developer", EngineHost.OpenedUrls[1]);

        // With every panel closed, Back quits the game.
        Back();
        Assert.True(EngineHost.QuitCalled);

        // continueGame starts a fade, so the flag reads false until the level choice scene has
        // loaded and the fade has finished.
        menu.continueGame();
        Assert.False(FadeController.isClose);
        Assert.True(EngineHost.RunUntil(() => Scene == SceneSwitcher.chooseSceneName, 2));
        Assert.True(FadeController.isClose);
    }

    [Fact]
    public void Back_with_a_panel_open_closes_the_panel_and_does_not_quit()
    {
        Load(SceneSwitcher.mainMenuSceneName);
        main_menu_controller menu = MenuScene.Get<main_menu_controller>("Canvas/Main");

        foreach (string panel in new[] { "ShowSettings", "ShowCloud", "ShowAuthors" })
        {
            // Each flag is set straight on the animator, without the menu's open call, so Back is
            // expected to close whatever the animator shows as open.
            MenuScene.CanvasAnimator.SetBool(panel, true);
            Back();
            Assert.False(MenuScene.CanvasAnimator.GetBool(panel));
        }
        // Back only closed a panel on each of the three presses, so no quit was recorded.
        Assert.False(EngineHost.QuitCalled);
    }

    [Fact]
    public void Signed_out_the_ratings_buttons_are_hidden_and_the_leaderboard_does_not_open()
    {
        // There is no SignIn here, so the constructor's Local platform leaves the user signed out.
        Load(SceneSwitcher.mainMenuSceneName);

        MenuScene.Get<main_menu_controller>("Canvas/Main").ShowLeaderboardUI();
        // The ratings object is expected to be inactive, and the leaderboard call records nothing.
        Assert.False(Active("Canvas/Ratings"));
        Assert.DoesNotContain("leaderboard:", PlayGamesPlatform.Instance.ShownUI);
    }
}

public class MenuSettingsTests : MenuTest
{
    [Fact]
    public void Mute_and_difficulty_are_saved_and_restored_at_the_next_boot()
    {
        Load(SceneSwitcher.mainMenuSceneName);
        AudioSource track = MenuScene.Get<AudioSource>("Sound Track");
        settings_menu_controller settings = MenuScene.Get<settings_menu_controller>("Canvas/Settings");
        DifficultMenu difficult = MenuScene.Get<DifficultMenu>("Canvas/Settings");
        // Shows the defaults before any pref is written: music on, the sound button white, and the
        // normal difficulty button in the choose colour.
        Assert.True(track.enabled);
        Assert.Equal(Color.white, settings.sound.color);
        Assert.Equal(MenuScene.ChooseColor, difficult.norm.color);

        // Mutes music and effects and picks hard; hard is stored as difficulty 0.
        settings.muteMusic();
        settings.muteEffect();
        difficult.onHardPress();
        Assert.False(track.enabled);
        Assert.Equal(0, PrefManager.GetIntPref(PrefManager.SoundMusic));
        Assert.Equal(0, PrefManager.GetIntPref(PrefManager.Difficult));

        // The statics are set to the opposite values, so the checks after Boot can only pass if
        // the boot restores them from prefs.
        GameParametrs.ISSOUND = GameParametrs.ISEFFECT = true;
        GameParametrs.DIFFICULT = 1;
        Boot();

        Assert.False(GameParametrs.ISSOUND);
        Assert.False(GameParametrs.ISEFFECT);
        Assert.Equal(0, GameParametrs.DIFFICULT);
        // Boot loaded a fresh scene, so components are looked up again; the earlier references
        // belong to the old scene.
        settings = MenuScene.Get<settings_menu_controller>("Canvas/Settings");
        Assert.False(MenuScene.Get<AudioSource>("Sound Track").enabled);
        // A muted button is drawn in the choose colour, in place of the white it had when on.
        Assert.Equal(MenuScene.ChooseColor, settings.sound.color);
        Assert.Equal(MenuScene.ChooseColor, MenuScene.Get<DifficultMenu>("Canvas/Settings").hard.color);

        // Unmuting in the restored scene turns the track back on and stores 1.
        settings.muteMusic();
        Assert.True(MenuScene.Get<AudioSource>("Sound Track").enabled);
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.SoundMusic));
    }

    [Fact]
    public void Stars_on_the_first_five_levels_unlock_unreal_once_and_the_menu_offers_it_from_then_on()
    {
        // Signs in so that the unlock achievement can be reported.
        SignIn();
        Load(SceneSwitcher.mainMenuSceneName);
        Assert.False(Active("Canvas/Settings/Unreal"));

        // Every stage of levels 0 to 4 won on normal (two stars).
        for (int level = 0; level < 5; level++)
            for (int stage = 0; stage < MenuScene.Stages[level]; stage++)
            {
                // Stages[level] gives each level's stage count, so every stage of levels 0 to 4
                // gets a score of 100 at difficulty 1.
                PrefManager.SetPref(PrefManager.LevelStageScore, level, stage, 100);
                PrefManager.SetPref(PrefManager.LevelStageDiff, level, stage, 1);
            }
        PrefManager.SetPref(PrefManager.UnlockLevel, 4);
        PrefManager.SetPref(PrefManager.UnlockStage, 2);
        Load(SceneSwitcher.chooseSceneName);

        // Loading the level choice with this record shows the unlock popup, enables the unreal
        // button, stores the unlock and reports the achievement at 100.
        Assert.True(Active("Popups/UnrealUnlock"));
        Assert.True(Active("Difficult/Unreal"));
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.IsUnrealUnlock));
        Assert.Equal(100, PlayGamesPlatform.Instance.ReportedProgress["ACHIEVEMENT_UNREAL_DIFFICULTY"]);
        // Disable closes the popup as a player would, before the reload below checks that it stays
        // closed.
        MenuScene.Get<UnrealUnlockUIController>("Popups/UnrealUnlock").Disable();

        // Shown once only.
        Load(SceneSwitcher.chooseSceneName);
        Assert.False(Active("Popups/UnrealUnlock"));

        Load(SceneSwitcher.mainMenuSceneName);
        // Once IsUnrealUnlock is set, the main menu's settings panel offers the unreal button.
        Assert.True(Active("Canvas/Settings/Unreal"));
        MenuScene.Get<DifficultMenu>("Canvas/Settings").onUnrealPress();
        // Unreal is stored as difficulty -1, next to hard at 0 and normal at 1.
        Assert.Equal(-1, PrefManager.GetIntPref(PrefManager.Difficult));
    }
}

public class MenuCloudTests : MenuTest
{
    [Fact]
    public void Prefs_saved_to_the_cloud_come_back_after_local_changes()
    {
        // allDataList is static and outlives a test, so it is emptied before the boot fills it.
        SaveOnlineController.allDataList.Clear();
        Boot();
        MenuScene.Get<main_menu_controller>("Canvas/Main").callCloudMenu();
        cloud_menu_controller cloud = MenuScene.Get<cloud_menu_controller>("Canvas/Cloud");
        Text message = MenuScene.Get<Text>("Canvas/Cloud/Message_Cloud_Text");

        // Changes one int, one per-stage int and one per-tower float, so each of these pref kinds
        // goes through the save.
        PrefManager.SetPref(PrefManager.MagazineMoney, 700);
        PrefManager.SetPref(PrefManager.LevelStageScore, 0, 1, 1234);
        PrefManager.SetPref(PrefManager.TowerXAfterStage, 0, 1, 0, 1.1f);
        cloud.SaveToCloud();
        // The save is checked straight after the call, with no frame run, so it completes within
        // SaveToCloud here: the wait indicator is hidden and the Data slot is written.
        Assert.False(cloud.wait.activeSelf);
        Assert.Contains("Saved Game Write: Success", message.text);
        Assert.True(PlayGamesPlatform.Instance.SavedGames["Data"].Length > 0);

        // Each saved pref is changed locally, and slot 2's price is set for the first time, all
        // before the load.
        PrefManager.SetPref(PrefManager.MagazineMoney, 5);
        PrefManager.SetPref(PrefManager.LevelStageScore, 0, 1, 1);
        PrefManager.SetPref(PrefManager.TowerXAfterStage, 0, 1, 0, 9f);
        PrefManager.SetPref(PrefManager.StringItemDonate, 2, "$9");
        // The load writes the saved values back over the local ones and leaves prefs that were not
        // in the save untouched.
        cloud.LoadFromCloud();

        Assert.False(cloud.wait.activeSelf);
        Assert.Equal(700, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        Assert.Equal(1234, PrefManager.GetIntPref(PrefManager.LevelStageScore, 0, 1));
        Assert.Equal(1.1f, PrefManager.GetFloatPref(PrefManager.TowerXAfterStage, 0, 1, 0));
        // Set only after the save: the local value stays.
        Assert.Equal("$9", PrefManager.GetStringPref(PrefManager.StringItemDonate, 2));

        // A change after the read is saved and read back, not an older copy.
        PrefManager.SetPref(PrefManager.MagazineMoney, 300);
        cloud.SaveToCloud();
        cloud.LoadFromCloud();
        Assert.Equal(300, PrefManager.GetIntPref(PrefManager.MagazineMoney));

        // With the cloud panel open, Back closes it instead of quitting.
        Back();
        Assert.False(MenuScene.CanvasAnimator.GetBool("ShowCloud"));
        Assert.False(EngineHost.QuitCalled);
    }

    [Fact]
    public void The_list_of_changed_prefs_is_kept_in_prefs_and_read_at_the_next_launch()
    {
        // The list is emptied so that it holds only what this test writes.
        SaveOnlineController.allDataList.Clear();
        PrefManager.SetPref(PrefManager.TotalMoney, 42);
        // ListToString stores the list in PlayerPrefs under AllData as one string joined with '|';
        // for example, an int of 42 becomes "TotalMoney|i|42|".
        SaveOnlineController.ListToString();

        SaveOnlineController.allDataList.Clear();
        // The list is emptied again, so after Boot it holds only what the boot read back from that
        // string.
        Boot();

        // Each entry is the key followed by its type letter and its value, so the two items after
        // the key are "i" and "42".
        int i = SaveOnlineController.allDataList.IndexOf(PrefManager.TotalMoney);
        Assert.Equal(new[] { "i", "42" }, SaveOnlineController.allDataList.GetRange(i + 1, 2));
        Assert.StartsWith("TotalMoney|i|42|", PlayerPrefs.GetString(PrefManager.AllData));
    }

    [Fact]
    public void Prefs_changed_with_no_cloud_action_reach_the_cloud_save_of_the_next_launch()
    {
        SaveOnlineController.allDataList.Clear();
        Boot();
        PrefManager.SetPref(PrefManager.UnlockLevel, 3);
        // Pausing writes the list to prefs, so the UnlockLevel change is already in AllData.
        EngineHost.Pause(true);
        Assert.Contains("UnlockLevel|i|3|", PlayerPrefs.GetString(PrefManager.AllData));
        // This change comes after the pause and before the quit, and it is still expected in the
        // next launch's cloud save.
        PrefManager.SetPref(PrefManager.TotalMoney, 5000);
        Back();
        Assert.True(EngineHost.QuitCalled);

        // A new launch: the engine and the game's statics start afresh, prefs stay.
        EngineHost.Reset();
        Scenes.Install();
        // The static list is emptied, as a new process would have it, so the save below holds only
        // what the boot read from prefs.
        SaveOnlineController.allDataList.Clear();
        Boot();
        MenuScene.Get<main_menu_controller>("Canvas/Main").callCloudMenu();
        MenuScene.Get<cloud_menu_controller>("Canvas/Cloud").SaveToCloud();

        // The saved bytes are read as ASCII text so the pref entries can be searched for.
        string saved = System.Text.Encoding.ASCII.GetString(PlayGamesPlatform.Instance.SavedGames["Data"]);
        Assert.Contains("UnlockLevel|i|3|", saved);
        Assert.Contains("TotalMoney|i|5000|", saved);
    }
}

public class MenuLevelChoiceTests : MenuTest
{
    [Fact]
    public void Saved_progress_opens_stages_a_tap_chooses_one_with_its_record_and_Play_goes_to_the_shop()
    {
        // The saved progress is level 0, stage 0, with a record of 900 points, 7 lifes and
        // difficulty 2.
        PrefManager.SetPref(PrefManager.UnlockLevel, 0);
        PrefManager.SetPref(PrefManager.UnlockStage, 0);
        PrefManager.SetPref(PrefManager.LevelStageScore, 0, 0, 900);
        PrefManager.SetPref(PrefManager.LevelStageLifes, 0, 0, 7);
        PrefManager.SetPref(PrefManager.LevelStageDiff, 0, 0, 2);
        Load(SceneSwitcher.chooseSceneName);

        choose_level_button first = MenuScene.Stage(0, 0), next = MenuScene.Stage(0, 1);
        // With the unlock at stage 0, the next stage is open as well, and that next stage, not the
        // first, shows callImage.
        Assert.True(first.isUnlock && next.isUnlock);
        Assert.True(next.callImage.activeSelf);
        Assert.False(MenuScene.Level(0).lockImage.activeSelf);
        Assert.True(MenuScene.Level(1).lockImage.activeSelf);
        // Difficulty 2 lights one star: the first child star is on and the second is off. In the
        // other tests, 1 lights two stars, and 0 and -1 light three.
        Assert.True(first.stars.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(first.stars.transform.GetChild(1).gameObject.activeSelf);

        // Opening the level preselects its last open stage.
        Tap(MenuScene.Level(0));
        Assert.True(next.isChoose.activeSelf);
        // PreLoadSceneController.idStage holds the preselected stage, here 1, the last open one.
        Assert.Equal(1, PreLoadSceneController.idStage);

        // Tapping the first stage moves the choice: both ids point at level 0 stage 0, its
        // isChoose mark is on, and the next stage's mark is off.
        Tap(first);
        Assert.Equal(0, PreLoadSceneController.idLevel);
        Assert.Equal(0, PreLoadSceneController.idStage);
        Assert.True(first.isChoose.activeSelf);
        Assert.False(next.isChoose.activeSelf);
        // The record panel shows the chosen stage's stored score and lifes as plain numbers.
        Assert.Equal("900", MenuScene.Get<Text>("Menu/Records/Points").text);
        Assert.Equal("7", MenuScene.Get<Text>("Menu/Records/Lifes").text);
        choose_level_menu menu = MenuScene.Get<choose_level_menu>("Menu");
        Assert.True(menu.GetComponent<Animator>().GetBool("Show"));

        menu.PlayGame();
        // The fade is running: Back is ignored.
        menu.BackButton();
        // The scene reached is the shop, not the main menu, which shows that the Back call was
        // dropped.
        Assert.True(EngineHost.RunUntil(() => Scene == SceneSwitcher.magazineSceneName, 2));
        Assert.True(FadeController.isClose);
    }

    [Fact]
    public void First_visit_opens_only_the_first_stage_and_locked_levels_ignore_taps()
    {
        // 5 is set beforehand, so an unchanged value after the tap shows that the tap on a locked
        // level was ignored.
        PreLoadSceneController.idLevel = 5;
        Load(SceneSwitcher.chooseSceneName);

        // With no unlock prefs, only stage 0 of level 0 is open, and it shows callImage.
        Assert.True(MenuScene.Stage(0, 0).isUnlock);
        Assert.True(MenuScene.Stage(0, 0).callImage.activeSelf);
        Assert.False(MenuScene.Stage(0, 1).isUnlock);
        Assert.False(MenuScene.Level(0).lockImage.activeSelf);

        Tap(MenuScene.Level(1));
        Assert.Equal(5, PreLoadSceneController.idLevel);
        // The locked level's animator never gets Show.
        Assert.False(MenuScene.Level(1).GetComponent<Animator>().GetBool("Show"));
    }

    [Fact]
    public void A_stage_without_a_record_shows_dashes_and_best_runs_light_stars_by_difficulty()
    {
        // Level 2 open through stage 2: stage 0 won on hard, stage 1 on unreal, stage 2 not yet.
        PrefManager.SetPref(PrefManager.UnlockLevel, 2);
        PrefManager.SetPref(PrefManager.UnlockStage, 1);
        // IsShowRate at 1 keeps the rate panel, which blocks taps, from opening (see
        // MenuRatePanelTests); IsShowNewGame is set alongside it.
        PrefManager.SetPref(PrefManager.IsShowRate, 1);
        PrefManager.SetPref(PrefManager.IsShowNewGame, 1);
        PrefManager.SetPref(PrefManager.LevelStageScore, 2, 0, 10);
        PrefManager.SetPref(PrefManager.LevelStageDiff, 2, 0, 0);
        PrefManager.SetPref(PrefManager.LevelStageScore, 2, 1, 10);
        PrefManager.SetPref(PrefManager.LevelStageDiff, 2, 1, -1);
        Load(SceneSwitcher.chooseSceneName);

        // Counts the active star children under one stage of level 2.
        Func<int, int> stars = s =>
        {
            int n = 0;
            foreach (Transform star in MenuScene.Stage(2, s).stars.transform) if (star.gameObject.activeSelf) n++;
            return n;
        };
        // Difficulties 0 and -1 both light three stars, and the stage with no record lights none.
        Assert.Equal(new[] { 3, 3, 0 }, new[] { stars(0), stars(1), stars(2) });

        Tap(MenuScene.Level(2));
        Tap(MenuScene.Stage(2, 2));
        // A stage without a record shows "-" in place of a score, and tapping it still selects
        // level 2.
        Assert.Equal("-", MenuScene.Get<Text>("Menu/Records/Points").text);
        Assert.Equal(2, PreLoadSceneController.idLevel);
    }

    [Fact]
    public void Back_first_closes_the_stage_menu_then_leaves_for_the_main_menu()
    {
        Load(SceneSwitcher.chooseSceneName);
        // Opening level 0 and choosing stage 0 shows the stage menu.
        Tap(MenuScene.Level(0));
        Tap(MenuScene.Stage(0, 0));
        Animator menu = MenuScene.Get<Animator>("Menu");
        Assert.True(menu.GetBool("Show"));

        // The first Back only hides the stage menu; no fade starts, so the scene stays.
        Back();
        Assert.False(menu.GetBool("Show"));
        Assert.True(FadeController.isClose);

        // The second Back, with nothing open, leaves for the main menu.
        Back();
        Assert.True(EngineHost.RunUntil(() => Scene == SceneSwitcher.mainMenuSceneName, 2));
    }
}

public class MenuRewardTests : MenuTest
{
    static void LastVisit(double hoursAgo, int days)
    {
        // Sets the streak length and a last visit the given number of hours before now. The date
        // is written with DateTime.ToString and read back with Convert.ToDateTime, both in the
        // current culture.
        PrefManager.SetPref(PrefManager.DaysPlay, days);
        PrefManager.SetPref(PrefManager.LastDateVisit, DateTime.Now.AddHours(-hoursAgo).ToString());
    }

    [Fact]
    public void A_visit_a_day_after_the_last_counts_the_day_and_grants_the_bonus()
    {
        // A last visit 30 hours ago continues the streak; in the later test, 72 hours resets it
        // and 10 hours changes nothing.
        LastVisit(30, 2);
        Load(SceneSwitcher.mainMenuSceneName);

        Assert.True(Active("Canvas/Reward"));
        // The streak grows from 2 to 3 days. The stored bonuses are 2 × BonusMoney and 2 ×
        // BonusDmg, one step for each day after the first.
        Assert.Equal(3, PrefManager.GetIntPref(PrefManager.DaysPlay));
        Assert.Equal("3", MenuScene.Get<Text>("Canvas/Reward/Days").text);
        Assert.Equal(": +10%", MenuScene.Get<Text>("Canvas/Reward/Money").text);
        Assert.Equal(2 * MenuScene.BonusMoney, PrefManager.GetIntPref(PrefManager.RewardBonusMoney));
        Assert.Equal(2 * MenuScene.BonusDmg, PrefManager.GetIntPref(PrefManager.RewardBonusDmg));
        // The last visit is moved to now, so it must be within a minute of the check.
        Assert.True((DateTime.Now - Convert.ToDateTime(PrefManager.GetStringPref(PrefManager.LastDateVisit))).TotalMinutes < 1);

        // Back closes the panel (its clip then calls OFFPanel), not the game.
        Back();
        Assert.True(MenuScene.Get<Animator>("Canvas/Reward").GetBool("Close"));
        Assert.False(EngineHost.QuitCalled);
        // OFFPanel is called directly in place of the clip's call, and it deactivates the panel.
        MenuScene.Get<RewardController>("Canvas/Reward").OFFPanel();
        Assert.False(Active("Canvas/Reward"));
    }

    [Fact]
    public void The_bonus_stops_growing_at_the_last_day_of_the_streak()
    {
        // A streak of MaxDays + 3 grows to MaxDays + 4, but the money bonus stays at (MaxDays − 1)
        // × BonusMoney, the step count that day MaxDays gives.
        LastVisit(30, MenuScene.MaxDays + 3);
        Load(SceneSwitcher.mainMenuSceneName);

        Assert.Equal((MenuScene.MaxDays + 4).ToString(), MenuScene.Get<Text>("Canvas/Reward/Days").text);
        Assert.Equal((MenuScene.MaxDays - 1) * MenuScene.BonusMoney, PrefManager.GetIntPref(PrefManager.RewardBonusMoney));
    }

    [Fact]
    public void A_longer_absence_resets_the_streak_and_a_same_day_visit_changes_nothing()
    {
        // After 72 hours away, the panel stays hidden, the streak restarts at 1 and the stored
        // money bonus of 20 is cleared.
        LastVisit(72, 5);
        PrefManager.SetPref(PrefManager.RewardBonusMoney, 20);
        Load(SceneSwitcher.mainMenuSceneName);
        Assert.False(Active("Canvas/Reward"));
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.DaysPlay));
        Assert.Equal(0, PrefManager.GetIntPref(PrefManager.RewardBonusMoney));

        // After 10 hours away, no panel shows, the streak stays at 4 and the last visit date is
        // left as it was.
        LastVisit(10, 4);
        string last = PrefManager.GetStringPref(PrefManager.LastDateVisit);
        Load(SceneSwitcher.mainMenuSceneName);
        Assert.False(Active("Canvas/Reward"));
        Assert.Equal(4, PrefManager.GetIntPref(PrefManager.DaysPlay));
        Assert.Equal(last, PrefManager.GetStringPref(PrefManager.LastDateVisit));
    }
}

public class MenuRatePanelTests : MenuTest
{
    [Fact]
    public void The_rate_panel_opens_after_level_one_blocks_taps_and_rating_stops_it()
    {
        PrefManager.SetPref(PrefManager.UnlockLevel, 1);
        PrefManager.SetPref(PrefManager.UnlockStage, 0);
        // 5 is a value no tap on level 0 would set, so it shows whether the tap below got through.
        PreLoadSceneController.idLevel = 5;
        Load(SceneSwitcher.chooseSceneName);
        PanelRateController rate = MenuScene.Get<PanelRateController>("Popups/Rate");

        // With level 1 unlocked and no rating yet, the rate panel opens on load and the static
        // RATEOPEN flag is set.
        Assert.True(rate.gameObject.activeSelf);
        Assert.True(PanelRateController.RATEOPEN);
        // While RATEOPEN is set, the tap on level 0 is ignored.
        Tap(MenuScene.Level(0));
        Assert.Equal(5, PreLoadSceneController.idLevel);

        // Rate stores IsShowRate, opens one link and starts the close animation. DisableObject
        // then clears RATEOPEN, after which taps reach the levels again.
        rate.Rate();
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.IsShowRate));
        Assert.Single(EngineHost.OpenedUrls);
        Assert.True(rate.animator.GetBool("Close"));
        rate.DisableObject();
        Assert.False(PanelRateController.RATEOPEN);
        Tap(MenuScene.Level(0));
        Assert.Equal(0, PreLoadSceneController.idLevel);

        // IsShowRate is now 1, so a reload does not show the panel.
        Load(SceneSwitcher.chooseSceneName);
        Assert.False(Active("Popups/Rate"));
    }

    [Fact]
    public void After_rating_the_other_game_is_offered_from_level_one_stage_one_until_declined()
    {
        // Once rated and at level 1 stage 1, the other-game popup opens in place of the rate
        // panel.
        PrefManager.SetPref(PrefManager.IsShowRate, 1);
        PrefManager.SetPref(PrefManager.UnlockLevel, 1);
        PrefManager.SetPref(PrefManager.UnlockStage, 1);
        Load(SceneSwitcher.chooseSceneName);
        Assert.True(Active("Popups/Other"));
        Assert.False(Active("Popups/Rate"));

        // DisOther declines the offer, and the next load no longer shows it.
        MenuScene.Get<PanelRateController>("Popups/Other").DisOther();
        Load(SceneSwitcher.chooseSceneName);
        Assert.False(Active("Popups/Other"));
    }
}

public class MenuTipsTests : MenuTest
{
    [Fact]
    public void Each_visit_shows_the_next_tip_and_wraps_around()
    {
        // Runs Tips + 1 visits so the last one checks the wrap; with a Tips of 3, visits 0 to 3
        // expect tips 0, 1, 2 and 0.
        for (int visit = 0; visit <= MenuScene.Tips; visit++)
        {
            Load(SceneSwitcher.mainMenuSceneName);
            int tip = visit % MenuScene.Tips;
            Assert.True(Active("Canvas/Advice/Image" + tip));
            Assert.True(Active("Canvas/Advice/Text" + tip));
            // adviceImage holds exactly one entry on each visit.
            Assert.Single(MenuScene.Get<AdviceManager>("Canvas/Advice").adviceImage);
            // CurAdvice stores the index of the tip that was just shown.
            Assert.Equal(tip, PrefManager.GetIntPref(PrefManager.CurAdvice));
        }
    }
}
