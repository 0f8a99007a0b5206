/*
 * Builds the three menu scenes in code. The first scene holds LoadGame with the online save
 * controller, and the main menu is one canvas whose Animator the settings, cloud and about panels
 * share. The level choice scene places a camera that maps screen pixels onto world points, then
 * the stage menu, records and popups, and one button per level with one child button per stage.
 * The static accessors resolve objects by path at call time, so tests must call them while the
 * matching scene is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"first_scene": LoadGame (its object also keeps the cloud save's list) and the fade.</summary>
    static void FirstScene()
    {
        MenuScene.BuildFirstScene();
    }

    /// <summary>"main_menu": the menu, its settings, cloud, authors and reward panels, tips.</summary>
    static void MainMenu()
    {
        MenuScene.BuildMainMenu();
    }

    /// <summary>"choose_level_menu": the level and stage buttons, the stage menu, records, rate panels.</summary>
    static void ChooseLevelMenu()
    {
        MenuScene.BuildChooseLevelMenu();
    }
}

/// <summary>
/// The menus' objects. The host has no UI event system: a button's press is the call of the handler
/// the scene wires it to (e.g. main_menu_controller.continueGame, cloud_menu_controller.SaveToCloud,
/// choose_level_menu.PlayGame); Back is Escape. Level and stage buttons are tapped through their
/// colliders: the level-choice camera maps a screen pixel to the same world point.
/// </summary>
public static class MenuScene
{
    public static readonly Color ChooseColor = new Color(1f, 0.6f, 0f, 1f);
    /// <summary>
    /// MaxDays, BonusMoney and BonusDmg go to the reward controller; Tips is how many image and
    /// text pairs the advice panel gets.
    /// </summary>
    public const int MaxDays = 7, BonusMoney = 5, BonusDmg = 2, Tips = 3;
    /// <summary>Stages of each level: levels 0, 1 and 8 have two, the others three.</summary>
    public static readonly int[] Stages = { 2, 2, 3, 3, 3, 3, 3, 3, 2 };

    // ---- what tests reach

    /// <summary>An object by path from an active root, inactive ones below it too.</summary>
    public static GameObject At(string path)
    {
        // Without a slash the path goes to GameObject.Find, which sees active objects only. With a
        // slash, the root must be active, and the rest goes through Transform.Find, which reaches
        // inactive descendants: "Popups/Rate", for example, finds the hidden rate panel.
        int i = path.IndexOf('/');
        if (i < 0) return GameObject.Find(path);
        return GameObject.Find(path.Substring(0, i)).transform.Find(path.Substring(i + 1)).gameObject;
    }
    public static T Get<T>(string path) { return At(path).GetComponent<T>(); }
    public static Animator CanvasAnimator { get { return Get<Animator>("Canvas"); } }
    /// <summary>
    /// Child order under "Levels" follows creation order, so child id is the button whose idLevel
    /// is id.
    /// </summary>
    public static ChooseLevelMainButton Level(int id) { return GameObject.Find("Levels").transform.GetChild(id).GetComponent<ChooseLevelMainButton>(); }
    public static choose_level_button Stage(int level, int stage) { return Level(level).stage[stage]; }
    /// <summary>The screen point over an object of the level-choice scene.</summary>
    public static Vector2 ScreenPoint(Component c) { return Camera.main.WorldToScreenPoint(c.transform.position); }

    // ---- the scenes

    public static void BuildFirstScene()
    {
        GameObject load = Obj("LoadGame", null);
        // The LoadGame object also carries SaveOnlineController, and its fade is created next to
        // it.
        load.AddComponent<SaveOnlineController>();
        load.AddComponent<LoadGame>().fade = Fade();
    }

    public static void BuildMainMenu()
    {
        // The soundtrack's AudioSource starts disabled.
        Obj("Sound Track", null).AddComponent<AudioSource>().enabled = false;
        FadeController fade = Fade();
        GameObject canvas = Obj("Canvas", null);
        // This single Animator is given to the settings, cloud and about controllers as their
        // canvas.
        Animator animator = canvas.AddComponent<Animator>();

        GameObject reward = Obj("Reward", canvas.transform);
        RewardController rc = reward.AddComponent<RewardController>();
        rc.daysText = Label("Days", reward.transform);
        rc.moneyText = Label("Money", reward.transform);
        rc.bonusDamageText = Label("Damage", reward.transform);
        rc.animatorReward = reward.AddComponent<Animator>();
        rc.maxDays = MaxDays;
        rc.bonusMoney = BonusMoney;
        rc.bonusDmg = BonusDmg;

        main_menu_controller menu = Obj("Main", canvas.transform).AddComponent<main_menu_controller>();
        menu.fade = fade;
        menu.reward = reward;

        GameObject settings = Obj("Settings", canvas.transform);
        settings_menu_controller sm = settings.AddComponent<settings_menu_controller>();
        sm.sound = Picture("Sound", settings.transform);
        sm.effect = Picture("Effect", settings.transform);
        sm.chooseColor = ChooseColor;
        sm.canvas = animator;
        DifficultMenu dm = settings.AddComponent<DifficultMenu>();
        dm.easy = Picture("Easy", settings.transform);
        dm.norm = Picture("Norm", settings.transform);
        dm.hard = Picture("Hard", settings.transform);
        dm.unreal = Picture("Unreal", settings.transform);
        // The Unreal choice starts hidden; DifficultSwitcher gets the same object to show or keep
        // hidden.
        dm.unreal.gameObject.SetActive(false);
        dm.chooseColor = ChooseColor;
        settings.AddComponent<DifficultSwitcher>().unrealDiff = dm.unreal.gameObject;

        GameObject cloud = Obj("Cloud", canvas.transform);
        cloud_menu_controller cm = cloud.AddComponent<cloud_menu_controller>();
        cm.canvas = animator;
        cm.wait = Obj("Wait", cloud.transform);
        cm.wait.SetActive(false);
        // The cloud message label is created but assigned to no field here.
        Label("Message_Cloud_Text", cloud.transform);

        Obj("Authors", canvas.transform).AddComponent<AboutMenuController>().canvas = animator;
        Obj("Ratings", canvas.transform).AddComponent<RatingsController>();

        GameObject advice = Obj("Advice", canvas.transform);
        AdviceManager am = advice.AddComponent<AdviceManager>();
        am.adviceImage = new List<GameObject>();
        am.adviceText = new List<GameObject>();
        // Creates Image0/Text0 through Image2/Text2, all inactive.
        for (int i = 0; i < Tips; i++)
        {
            am.adviceImage.Add(Hidden("Image" + i, advice.transform));
            am.adviceText.Add(Hidden("Text" + i, advice.transform));
        }
    }

    public static void BuildChooseLevelMenu()
    {
        GameObject camObj = Obj("Main Camera", null);
        camObj.tag = "MainCamera";
        // On a 1920 × 1080 screen the camera sits at (960, 540, -10) with orthographicSize 540, so
        // the view spans y 0 to 1080.
        camObj.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);
        Camera cam = camObj.AddComponent<Camera>();
        cam.orthographicSize = Screen.height / 2f;
        FadeController fade = Fade();

        // Created before the stage menu, so on one Back press its Update still sees the menu open.
        InterfaceChooseScene ics = Obj("Interface", null).AddComponent<InterfaceChooseScene>();
        ics.fade = fade;

        GameObject menuObj = Obj("Menu", null);
        menuObj.AddComponent<Animator>();
        choose_level_menu menu = menuObj.AddComponent<choose_level_menu>();
        ics.chooseMenu = menuObj;
        menu.cam = cam;
        menu.fade = fade;
        menu.nameLevel = Label("Name", menuObj.transform);
        // Hidden panels sit under an active root, where Find reaches them.
        Transform popups = Obj("Popups", null).transform;
        // Both panels start hidden under the active Popups root.
        menu.ratePanel = RatePanel("Rate", popups);
        menu.otherPanel = RatePanel("Other", popups);
        GameObject recordsObj = Obj("Records", menuObj.transform);
        RecordsMenuController records = recordsObj.AddComponent<RecordsMenuController>();
        records.points = Label("Points", recordsObj.transform);
        records.lifes = Label("Lifes", recordsObj.transform);

        GameObject difficult = Obj("Difficult", null);
        // The Unreal marker under Difficult starts hidden, and the unlock popup stays hidden under
        // Popups until something shows it.
        difficult.AddComponent<DifficultSwitcher>().unrealDiff = Hidden("Unreal", difficult.transform);
        GameObject unrealUI = Hidden("UnrealUnlock", popups);
        unrealUI.AddComponent<UnrealUnlockUIController>().difficult = difficult;

        // The scroll's content, anchored at the screen's centre: a focused level lands there.
        GameObject viewport = Obj("Viewport", null);
        // The viewport sits at the camera's x and y, at z 0, ten units in front of it.
        viewport.transform.position = camObj.transform.position + new Vector3(0, 0, 10f);
        GameObject content = Obj("Content", viewport.transform);
        content.AddComponent<RectTransform>();
        GameObject levels = Obj("Levels", content.transform);
        levels.AddComponent<RectTransform>();
        LevelsSignLoader loader = levels.AddComponent<LevelsSignLoader>();
        loader.scroll = content.AddComponent<ScrollController>();
        loader.unrealUI = unrealUI;
        for (int i = 0; i < Stages.Length; i++)
        {
            GameObject level = Obj("Level_" + i, levels.transform);
            // Level i is anchored at x = 100 + 130 × i, y 500, so level 8 sits at x 1140. Each
            // level button takes taps through a collider of radius 40.
            level.AddComponent<RectTransform>().anchoredPosition = new Vector2(100 + 130 * i, 500);
            level.AddComponent<Animator>();
            level.AddComponent<CircleCollider2D>().radius = 40;
            ChooseLevelMainButton lb = level.AddComponent<ChooseLevelMainButton>();
            lb.idLevel = i;
            lb.cam = cam;
            lb.menu = menu;
            lb.lockImage = Obj("Lock", level.transform);
            lb.stage = new List<choose_level_button>();
            for (int j = 0; j < Stages[i]; j++)
            {
                GameObject s = Obj("Stage_" + j, level.transform);
                // Stage j sits at local x = -40 + 40 × j, 100 below its level: -40, 0 and 40 for
                // three stages. Its collider starts disabled.
                s.transform.localPosition = new Vector3(-40 + 40 * j, -100, 0);
                CircleCollider2D col = s.AddComponent<CircleCollider2D>();
                col.radius = 15;
                col.enabled = false;
                choose_level_button b = s.AddComponent<choose_level_button>();
                b.idStage = j;
                b.level = lb;
                b.records = records;
                b.isChoose = Hidden("IsChoose", s.transform);
                b.callImage = Hidden("Call", s.transform);
                b.lockImage = Obj("Lock", s.transform);
                b.stars = Obj("Stars", s.transform);
                // Each stage gets three inactive star objects under its Stars root.
                for (int k = 0; k < 3; k++) Hidden("Star" + k, b.stars.transform);
                lb.stage.Add(b);
            }
        }
    }

    // ---- parts

    static GameObject Obj(string name, Transform parent) { return Scenes.Obj(name, parent); }

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        // The object is made inactive right after it is created, so it starts hidden.
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, Transform parent) { return Scenes.Label(name, parent); }

    static Image Picture(string name, Transform parent) { return Obj(name, parent).AddComponent<Image>(); }

    static FadeController Fade() { return Obj("Fade", null).AddComponent<FadeController>(); }

    static PanelRateController RatePanel(string name, Transform parent)
    {
        GameObject panel = Hidden(name, parent);
        panel.AddComponent<PanelRateController>().animator = panel.AddComponent<Animator>();
        // GetComponent returns the controller added just above, now holding the panel's Animator.
        return panel.GetComponent<PanelRateController>();
    }
}
