/*
 * Builds the level scene in code and registers every prefab the level scripts load by path. Build
 * creates the camera, map and roads, the HUD canvas with its panels and buttons, and the game, win
 * and lose menus. It then adds the tower menu, the interface object and level_loader, wiring their
 * fields to one another. RegisterPrefabs creates inactive templates for towers, bombs, rockets,
 * bangs, flashes, trails, enemies, the life bar and the build icon, and hands each to EngineHost
 * under a resource path. The public accessors look objects up by name on each call, so they work
 * only while a built level scene is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"N_level": the same objects for every level; the level's data comes from level_loader.</summary>
    static void Level(int idLevel)
    {
        LevelScene.Build();
    }

    /// <summary>Every prefab the scripts load by path, with blank placeholder art.</summary>
    static void RegisterPrefabs()
    {
        LevelScene.RegisterPrefabs();
    }
}

/// <summary>
/// The level scene's objects and the prefabs of its pools. World units are pixels: the map is
/// 1920x1080 around the origin, the camera shows all of it, the HUD buttons sit along its bottom
/// edge (nearer the camera, so clicks reach them first).
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// Prefabs are registered for these five type ids at each of the TowerLevels levels, 5 × 6 = 30
    /// towers in all.
    /// </summary>
    public static readonly int[] TowerTypes = { 0, 1, 2, 5, 7 };
    /// <summary>
    /// ButtonCount sets how many tower build buttons Build makes, eight, which is not tied to the
    /// five TowerTypes.
    /// </summary>
    public const int TowerLevels = 6, ButtonCount = 8;

    // ---- what tests and the example reach

    public static Transform Canvas { get { return GameObject.Find("Interface Camera/Canvas").transform; } }
    /// <summary>
    /// Transform.Find also reaches inactive children, so these lookups find the menus while they
    /// are still hidden. If a name is missing, Find returns null and reading .gameObject throws.
    /// </summary>
    public static GameObject WinMenu { get { return Canvas.Find("Win_menu").gameObject; } }
    public static GameObject LoseMenu { get { return Canvas.Find("Lose_menu").gameObject; } }
    public static GameObject GameMenu { get { return Canvas.Find("Game_menu").gameObject; } }
    /// <summary>
    /// Game and StageSaver are two components on the same "interface" object.
    /// </summary>
    public static game_interface Game { get { return GameObject.Find("interface").GetComponent<game_interface>(); } }
    public static level_loader Loader { get { return GameObject.Find("level_loader").GetComponent<level_loader>(); } }
    public static SaveSemiStageProgress StageSaver { get { return GameObject.Find("interface").GetComponent<SaveSemiStageProgress>(); } }
    public static tower_menu TowerMenu { get { return GameObject.Find("Tower_menu").GetComponent<tower_menu>(); } }
    /// <summary>
    /// The argument indexes the list that Build hands to level_loader, so the valid range is 0 to
    /// ButtonCount - 1.
    /// </summary>
    public static button_gun_script TowerButton(int type) { return Loader.towerButtons[type]; }
    public static button_gun_script BombButton(int type) { return Loader.bombButtons[type]; }
    public static SpecialBonusButton BonusButton(tower_controller.Bonuses bonus)
    {
        // The child name is "bonus_" plus the enum's integer value, the same way Build names the
        // bonus buttons.
        return Canvas.Find("Panel_down/bonus_" + (int)bonus).GetComponent<SpecialBonusButton>();
    }
    /// <summary>
    /// For example, HudText("money") reads Canvas/Panel_up/money/Text, one of the three labels
    /// Build creates.
    /// </summary>
    public static string HudText(string name) { return Canvas.Find("Panel_up/" + name + "/Text").GetComponent<Text>().text; }

    /// <summary>The screen point (pixels) over a world point, for clicks.</summary>
    public static Vector2 ScreenPoint(Vector3 world)
    {
        // The depth component of the screen point is dropped, since clicks need only x and y.
        Vector3 s = Camera.main.WorldToScreenPoint(world);
        return new Vector2(s.x, s.y);
    }

    /// <summary>The active towers of the pools.</summary>
    public static List<tower_controller> Towers()
    {
        // Walks level_factory.towers three levels deep: by type, then by level, then by instance.
        // An instance counts only while its own GameObject is active.
        List<tower_controller> list = new List<tower_controller>();
        foreach (Transform type in level_factory.towers)
            foreach (Transform level in type)
                foreach (Transform t in level)
                    if (t.gameObject.activeSelf) list.Add(t.GetComponent<tower_controller>());
        return list;
    }

    // ---- the scene

    public static void Build()
    {
        // The camera sits at z -10, in front of the HUD at z -5 and the map at z 10.
        // orthographicSize 540 is half of the 1080-pixel map height.
        GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -10));
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 540;
        camera_controller cc = cam.AddComponent<camera_controller>();
        // camera_controller starts at the same size of 540 and may go down to 300.
        cc.ortoCurrent = 540;
        cc.ortoSizeMin = 300;

        Obj("Sound Track", null, Vector3.zero).AddComponent<AudioSource>();
        FadeController fade = Obj("Fade", null, Vector3.zero).AddComponent<FadeController>();

        GameObject level = Obj("level", null, new Vector3(0, 0, 10));
        Obj("grass", level.transform, Vector3.zero).AddComponent<SpriteRenderer>().sprite = Blank(1920, 1080);
        Obj("sObj", level.transform, Vector3.zero).AddComponent<Animator>();
        GameObject roads = Obj("roads", level.transform, Vector3.zero);
        road_controller road = roads.AddComponent<road_controller>();
        trail_make trails = roads.AddComponent<trail_make>();
        // Each trail spacing and its "Relise" counterpart get the same value, so both settings
        // space marks alike.
        trails.distToNextSegment = trails.distToNextSegmentRelise = 30;
        trails.distGroundTrail = trails.distGroundTrailRelise = 40;
        trails.distAirTrail = trails.distAirTrailRelise = 60;
        trails.distWaterTrail = trails.distWaterTrailRelise = 40;

        Obj("gun_ico", null, Vector3.zero);
        Obj("level_factory", null, Vector3.zero).AddComponent<level_factory>();

        // HUD
        Transform canvas = Obj("Canvas", Obj("Interface Camera", null, Vector3.zero).transform, Vector3.zero).transform;
        // Each HUD counter is an object named money, wave or live with a "Text" child, the path
        // HudText reads.
        Transform up = Obj("Panel_up", canvas, Vector3.zero).transform;
        foreach (string n in new[] { "money", "wave", "live" })
            Label("Text", Obj(n, up, Vector3.zero).transform);
        Obj("AddLiveNow", up, Vector3.zero).AddComponent<AddLiveButtonController>();

        Transform down = Obj("Panel_down", canvas, Vector3.zero).transform;
        // stop and play share the spot at x 560, and play starts hidden, so only one of the pair
        // shows at a time. acsel_on and acsel_off share x 630 in the same way.
        Button pause = UiButton("stop", down, new Vector3(560, -490, -5));
        Button play = UiButton("play", down, new Vector3(560, -490, -5));
        play.gameObject.SetActive(false);
        Button acselOn = UiButton("acsel_on", down, new Vector3(630, -490, -5));
        acselOn.gameObject.SetActive(false);
        Button acselOff = UiButton("acsel_off", down, new Vector3(630, -490, -5));
        Button menuButton = UiButton("menu", down, new Vector3(700, -490, -5));
        Button start = UiButton("start", down, new Vector3(860, -490, -5));

        List<button_gun_script> towerButtons = new List<button_gun_script>();
        // Slot i sits at x = -880 + 70 × i, so slot 0 is at -880 and slot 7 at -390. The bomb
        // button follows at -880 + 70 × 8 = -320.
        for (int i = 0; i < ButtonCount; i++)
            towerButtons.Add(GunButton("tower_" + i, down, new Vector3(-880 + 70 * i, -490, -5)));
        List<button_gun_script> bombButtons = new List<button_gun_script>();
        bombButtons.Add(GunButton("bomb_0", down, new Vector3(-880 + 70 * ButtonCount, -490, -5)));

        foreach (tower_controller.Bonuses bonus in new[] { tower_controller.Bonuses.Damage, tower_controller.Bonuses.Speed })
        {
            // The x position is 300 + 70 × the enum value, so each bonus gets its own slot to the
            // right of the centre.
            GameObject b = Obj("bonus_" + (int)bonus, down, new Vector3(300 + 70 * (int)bonus, -490, -5));
            b.AddComponent<CircleCollider2D>().radius = 30;
            SpecialBonusButton sb = b.AddComponent<SpecialBonusButton>();
            sb.bonus = bonus;
            sb.timeReloading = 10;
            sb.reloadImage = Obj("reload", b.transform, Vector3.zero).AddComponent<Image>();
            sb.numBonusText = Label("Text", b.transform);
            sb.textBonusObject = Obj("bonusText", b.transform, Vector3.zero);
            // The bonus text starts hidden.
            sb.textBonusObject.SetActive(false);
        }

        // The game, win and lose menus are all given the same six HUD Button objects, so each menu
        // toggles the same controls.
        GameObject gameMenu = Obj("Game_menu", canvas, Vector3.zero);
        gameMenu.SetActive(false);
        game_menu_interface gm = gameMenu.AddComponent<game_menu_interface>();
        gm.pause = pause; gm.play = play; gm.acsOn = acselOn; gm.acsOff = acselOff; gm.settings = menuButton; gm.start = start;
        gm.sound = Obj("sound", gameMenu.transform, Vector3.zero).AddComponent<Image>();
        gm.effect = Obj("effect", gameMenu.transform, Vector3.zero).AddComponent<Image>();
        gm.chooseColor = Color.gray;
        gm.fade = fade;
        gm.promoLives = Obj("promoLives", gameMenu.transform, Vector3.zero);
        gm.promoMoney = Obj("promoMoney", gameMenu.transform, Vector3.zero);
        gm.numLivesPromo = 1;
        gm.numMoneyPromo = 1;

        GameObject win = Obj("Win_menu", canvas, Vector3.zero);
        win.SetActive(false);
        WinGameMenu wm = win.AddComponent<WinGameMenu>();
        wm.gameMenu = menuButton; wm.play = play; wm.stop = pause; wm.acsel_on = acselOn; wm.acsel_off = acselOff; wm.start = start;
        wm.scoreText = Label("score", win.transform);
        wm.moneyText = Label("money", win.transform);
        wm.bonusMoneyText = Label("bonusMoney", win.transform);
        wm.bonusMoneyText.gameObject.SetActive(false);
        wm.fade = fade;
        // The road controller gets the win menu directly.
        road.winMenu = wm;

        GameObject lose = Obj("Lose_menu", canvas, Vector3.zero);
        lose.SetActive(false);
        LoseGameMenu lm = lose.AddComponent<LoseGameMenu>();
        lm.gameMenu = menuButton; lm.play = play; lm.stop = pause; lm.acsel_on = acselOn; lm.acsel_off = acselOff; lm.start = start;
        // The second-life button exists only inside the lose menu.
        lm.secondLife = UiButton("secondLife", lose.transform, Vector3.zero);
        lm.fade = fade;

        // Tower menu
        GameObject towerMenu = Obj("Tower_menu", null, new Vector3(0, 0, -6));
        // At z -6 the tower menu is nearer the camera than the HUD buttons at -5. Its 200 × 100
        // collider receives clicks over its area.
        tower_menu tm = towerMenu.AddComponent<tower_menu>();
        towerMenu.AddComponent<Animator>();
        towerMenu.AddComponent<BoxCollider2D>().size = new Vector2(200, 100);
        tm.cam = camera;
        tm.updatePrice = Label("updatePrice", towerMenu.transform);
        tm.deletePrice = Label("deletePrice", towerMenu.transform);
        tm.towerName = Label("towerName", towerMenu.transform);
        tm.level = Obj("level", towerMenu.transform, Vector3.zero).AddComponent<Image>();
        tm.damage = Obj("damage", towerMenu.transform, Vector3.zero).AddComponent<Image>();
        tm.speed = Obj("speed", towerMenu.transform, Vector3.zero).AddComponent<Image>();
        tm.levelUpdate = Obj("levelUpdate", towerMenu.transform, Vector3.zero).AddComponent<Image>();
        tm.damageUpdate = Obj("damageUpdate", towerMenu.transform, Vector3.zero).AddComponent<Image>();
        tm.speedUpdate = Obj("speedUpdate", towerMenu.transform, Vector3.zero).AddComponent<Image>();

        // One object carries interface_controller, game_interface and SaveSemiStageProgress; the
        // Game and StageSaver accessors find it by the name "interface".
        GameObject ui = Obj("interface", null, Vector3.zero);
        interface_controller ic = ui.AddComponent<interface_controller>();
        ic.menu = gameMenu; ic.winMenu = win; ic.loseMenu = lose;
        game_interface gi = ui.AddComponent<game_interface>();
        gi.play = play.gameObject; gi.stop = pause.gameObject;
        gi.acceleration_on = acselOn.gameObject; gi.acceleration_off = acselOff.gameObject;
        gi.game_menu = gameMenu; gi.road = roads; gi.start = start.gameObject;
        ui.AddComponent<SaveSemiStageProgress>();

        // level_loader is created last and receives the build button lists and the trail maker;
        // the Loader accessor and TowerButton reach these lists through it.
        level_loader loader = Obj("level_loader", null, Vector3.zero).AddComponent<level_loader>();
        loader.towerButtons = towerButtons;
        loader.bombButtons = bombButtons;
        loader.trailMaker = trails;
    }

    /// <summary>
    /// A collider radius of 30 gives a click area 60 pixels across, the size of the 60 × 60 icon.
    /// The label starts hidden, and the "Tower" and "Close" children are created under fixed names.
    /// </summary>
    static button_gun_script GunButton(string name, Transform parent, Vector3 pos)
    {
        GameObject b = Obj(name, parent, pos);
        b.AddComponent<CircleCollider2D>().radius = 30;
        Label("Text", b.transform).gameObject.SetActive(false);
        Obj("Tower", b.transform, Vector3.zero).AddComponent<Image>().sprite = Blank(60, 60);
        Obj("Close", b.transform, Vector3.zero);
        return b.AddComponent<button_gun_script>();
    }

    static Button UiButton(string name, Transform parent, Vector3 pos)
    {
        return Obj(name, parent, pos).AddComponent<Button>();
    }

    static Text Label(string name, Transform parent)
    {
        // The label's world position is reset to the origin after Scenes.Label creates it,
        // whatever its parent's position.
        Text text = Scenes.Label(name, parent);
        text.transform.position = Vector3.zero;
        return text;
    }

    static GameObject Obj(string name, Transform parent, Vector3 pos)
    {
        GameObject go = Scenes.Obj(name, parent);
        // The position is set in world space after parenting, so pos is a world point, not an
        // offset from the parent.
        go.transform.position = pos;
        return go;
    }

    static Sprite Blank(int w, int h)
    {
        // At one pixel per unit, a w × h texture covers w × h world units, so the 1920 × 1080
        // grass fills the map. The pivot is the centre.
        return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 1f);
    }

    static SpriteRenderer Art(GameObject go, int w, int h)
    {
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.sprite = Blank(w, h);
        return r;
    }

    // ---- prefabs: built inactive, so nothing runs until the game takes a copy

    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static void Register(string path, GameObject go)
    {
        EngineHost.RegisterPrefab(path, go);
    }

    public static void RegisterPrefabs()
    {
        GameObject font = Prefab("font");
        font.AddComponent<Text>().font = new Font();
        Register("font", font);

        // Paths take the form "prefabs/towers/tower_<type>_<level>"; for example, type 5 at level
        // 3 is "prefabs/towers/tower_5_3".
        foreach (int type in TowerTypes)
            for (int level = 0; level < TowerLevels; level++)
                Register("prefabs/towers/tower_" + type + "_" + level, Tower(type, level));

        GameObject bomb = Prefab("bomb_0");
        Art(bomb, 40, 40);
        bomb.AddComponent<Animator>();
        bomb.AddComponent<bomb1_controller>();
        Register("prefabs/bombs/bomb_0", bomb);

        // Kinds 0 and 1 get rocket0_controller with air targeting; higher kinds get
        // rocket1_controller without it. Only kind 2 is given rDamage 80 and rPogreshnost 20.
        for (int kind = 0; kind < level_factory.rocketKinds; kind++)
        {
            GameObject rocket = Prefab("rocket_" + kind);
            Art(rocket, 20, 8);
            rocket.AddComponent<time_life>().timeLife = 3;
            // The cast gives both branches of the conditional the common base type
            // rocket_controller.
            rocket_controller rc = kind < 2 ? (rocket_controller)rocket.AddComponent<rocket0_controller>() : rocket.AddComponent<rocket1_controller>();
            rc.trail = new List<Transform>();
            rc.distCollideRoot = 15;
            rc.isAirTypeTargetFind = kind < 2;
            if (kind == 2)
            {
                ((rocket1_controller)rc).rDamage = 80;
                ((rocket1_controller)rc).rPogreshnost = 20;
            }
            Register("prefabs/rockets/rocket_" + kind, rocket);
        }

        for (int kind = 0; kind < level_factory.bangKinds; kind++)
        {
            GameObject bang = Prefab("bang_" + kind);
            Art(bang, 50, 50);
            // Each bang lives half a second and gets a random rotation.
            bang.AddComponent<time_life>().timeLife = 0.5f;
            bang.AddComponent<BangController>().isRndRotation = true;
            Register("prefabs/bangs/bang_" + kind, bang);
        }

        GameObject flash = Prefab("flash_0");
        Art(flash, 10, 4);
        flash.AddComponent<flash_bullet>().distFind = 200;
        Register("prefabs/flash/flash_0", flash);

        // One marker per level_factory.trailKinds, each living one second under "prefabs/trails/".
        for (int kind = 0; kind < level_factory.trailKinds; kind++)
        {
            GameObject mark = Prefab("trail_" + kind);
            Art(mark, 10, 10);
            mark.AddComponent<time_life>().timeLife = 1;
            Register("prefabs/trails/trail_" + kind, mark);
        }

        // These six markers sit under "prefabs/interface/", a separate path from the trail prefabs
        // above even where the names match.
        foreach (string mark in new[] { "trail_road", "air_road", "ship_road", "trail_0", "trail_1", "trail_2" })
        {
            GameObject go = Prefab(mark);
            Art(go, 20, 6);
            Register("prefabs/interface/" + mark, go);
        }

        // The smoke of a hurt enemy and its life bar.
        GameObject smoke = Prefab("life_emitter");
        // The life emitter is a TrailCreator flagged as a life emitter, with crossAspect 1 and
        // needNumTrail 5.
        TrailCreator smokeTrail = smoke.AddComponent<TrailCreator>();
        smokeTrail.isLifeEmmiter = true;
        smokeTrail.crossAspect = 1;
        smokeTrail.needNumTrail = 5;
        Register("prefabs/interface/life_emitter", smoke);

        GameObject lifeLine = Prefab("life_line");
        lifeLine.AddComponent<time_life>().timeLife = 2;
        life_line ll = lifeLine.AddComponent<life_line>();
        // The life bar keeps the smoke template's transform, so it refers to the registered
        // emitter prefab.
        ll.lifeEmmiterTransform = smoke.transform;
        ll.lifeEmmiterID = 7;
        // The bar itself is a 50 × 5 sprite, 40 units above the life line's origin.
        Art(Obj("live_cur", lifeLine.transform, new Vector3(0, 40, 0)), 50, 5);
        Register("prefabs/interface/life_line", lifeLine);

        // Both enemy templates share the same life bar template.
        Register("prefabs/tanks/tank_0", Enemy("tank_0", true, lifeLine.transform));
        Register("prefabs/planes/plane_0", Enemy("plane_0", false, lifeLine.transform));

        GameObject ico = Prefab("gun_ico_2_0");
        // The build icon's collider is a trigger, and its bound, radius and tower children each
        // get blank art.
        ico.AddComponent<CircleCollider2D>().isTrigger = true;
        Art(Obj("bound", ico.transform, Vector3.zero), 100, 100);
        Art(Obj("radius", ico.transform, Vector3.zero), 100, 100);
        Art(Obj("tower", ico.transform, Vector3.zero), 60, 60);
        ico.AddComponent<gun_ico_controller>();
        Register("prefabs/interface/game/gun_ico_2_0", ico);
    }

    static GameObject Enemy(string name, bool tank, Transform lifeLine)
    {
        GameObject go = Prefab(name);
        // Tanks get 60 × 40 art and planes 60 × 60. A tank uses trail id 0 and a plane trail id 1.
        Art(go, 60, tank ? 40 : 60);
        GameObject trail = Obj("trail", go.transform, Vector3.zero);
        TrailCreator tc = trail.AddComponent<TrailCreator>();
        tc.crossAspect = 1;
        tc.needNumTrail = 10;
        Obj("smoke", go.transform, Vector3.zero);
        // The cast gives both branches of the conditional the base type enemies_controller, so the
        // shared fields below are set once.
        enemies_controller ec = tank ? (enemies_controller)go.AddComponent<tank_controller>() : go.AddComponent<plane_controller>();
        ec.distToNextSegment = 20;
        ec.idTrail = tank ? 0 : 1;
        ec.trail = new List<Transform> { trail.transform };
        ec.lifeLine = lifeLine;
        if (!tank)
            go.AddComponent<shadow>().shadowDist = new Vector3(15, -15, 0);
        return go;
    }

    static GameObject Tower(int type, int level)
    {
        // Every tower gets a collider, a sprite, a hidden bound, a radius ring under an animated
        // root, and a name label. The branch on type then adds the parts of that type; any type
        // other than 0, 1, 2 or 5 takes the Tower7_controller branch.
        GameObject go = Prefab("tower_" + type + "_" + level);
        go.AddComponent<CircleCollider2D>();
        Art(Obj("sprite", go.transform, Vector3.zero), 80, 80);
        Art(Obj("bound", go.transform, Vector3.zero), 100, 100).gameObject.SetActive(false);
        GameObject radiusRoot = Obj("radius", go.transform, Vector3.zero);
        radiusRoot.AddComponent<Animator>();
        Art(Obj("radius", radiusRoot.transform, Vector3.zero), 100, 100);
        Text name = Label("name", go.transform);
        // The localization key depends only on the type, so all six levels of a type share one
        // name.
        name.gameObject.AddComponent<Localization>().name = "tower_" + type;

        tower_controller tc;
        if (type == 0)
        {
            Obj("fire", go.transform, Vector3.zero);
            tower0_controller t0 = go.AddComponent<tower0_controller>();
            t0.sizeBang = 30;
            tc = t0;
        }
        else if (type == 1)
        {
            Obj("tool", go.transform, new Vector3(30, 10, 0));
            Obj("tool", go.transform, new Vector3(30, -10, 0));
            tc = go.AddComponent<tower1_controller>();
        }
        else if (type == 2)
        {
            // Art returns the SpriteRenderer, so .gameObject leads back to the "snow" object that
            // the emitter is added to.
            GameObject snow = Art(Obj("snow", go.transform, new Vector3(40, 0, 0)), 10, 10).gameObject;
            MyEmitter emitter = snow.AddComponent<MyEmitter>();
            emitter.speed = 300;
            emitter.numParticles = 20;
            emitter.startScale = 1;
            emitter.speedScale = 1;
            emitter.deltaAngle = 10;
            // Three particle children, each with a ParticleLife and an animated sprite.
            for (int i = 0; i < 3; i++)
            {
                GameObject p = Obj("particle", snow.transform, Vector3.zero);
                p.AddComponent<ParticleLife>();
                Art(Obj("sprite", p.transform, Vector3.zero), 10, 10).gameObject.AddComponent<Animator>();
            }
            tower2_controller t2 = go.AddComponent<tower2_controller>();
            t2.snowEmitter = emitter;
            tc = t2;
        }
        else if (type == 5)
        {
            tower5_controller t5 = go.AddComponent<tower5_controller>();
            t5.toolTransform = Obj("tool", go.transform, new Vector3(40, 0, 0)).transform;
            tc = t5;
        }
        else
        {
            Obj("tool", go.transform, new Vector3(30, 10, 0));
            Obj("tool", go.transform, new Vector3(30, -10, 0));
            tc = go.AddComponent<Tower7_controller>();
        }
        tc.nameTower = name;
        GameObject effect = Obj("effect", go.transform, Vector3.zero);
        effect.AddComponent<TowerEffectController>();
        // The effect object starts inactive and is the only entry in the tower's effects list.
        effect.SetActive(false);
        tc.effects = new List<GameObject> { effect };
        // Air targeting is on for types 0, 1 and 5 only; types 2 and 7 leave it off.
        tc.isAirTypeTargetFind = type == 0 || type == 1 || type == 5;
        return go;
    }
}
