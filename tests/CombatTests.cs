using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Building, combat, the tower menu and the shop's upgrades on a new tower, in the level scene
/// as the preload scene opens it.
/// </summary>
public class CombatTests : GameTest
{
    /// <summary>A tank of the level's road 0 moved to pos (speed 0 keeps it there).</summary>
    internal static enemies_controller Tank(Vector3 pos, float lives, float speed = 0, int price = 10)
    {
        level_factory.createEnemy(0, 0, 0, lives, speed, price);
        Transform t = tank_controller.currentTanks[tank_controller.currentTanks.Count - 1];
        t.position = pos;
        return t.GetComponent<enemies_controller>();
    }

    /// <summary>The width of the enemy's life bar: 1 untouched, less when hurt.</summary>
    static float Life(enemies_controller enemy)
    {
        return enemy.lifeLine.Find("live_cur").localScale.x;
    }

    /// <summary>Press on a build button, hold past the icon's guard time, release over a world point.</summary>
    static void Drag(button_gun_script button, Vector3 to)
    {
        EngineHost.MouseDown(LevelScene.ScreenPoint(button.transform.position));
        EngineHost.RunFor(0.2f);
        EngineHost.MouseUp(LevelScene.ScreenPoint(to));
        EngineHost.RunFor(0.04f);
    }

    static List<Transform> Active(Transform pool)
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform kind in pool)
            foreach (Transform t in kind)
                if (t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    [Fact]
    public void A_tower_and_a_bomb_are_built_where_allowed_and_paid_for()
    {
        LoadStage(0);
        Drag(LevelScene.TowerButton(0), new Vector3(-300, 200));
        tower_controller tower = Assert.Single(LevelScene.Towers());
        Assert.IsType<tower0_controller>(tower);
        Assert.Equal(new Vector3(-300, 200), tower.transform.position);
        Assert.Equal("200", LevelScene.HudText("money"));

        // Over the tower just built, and a bomb too near the HUD at the bottom: refused, unpaid.
        Drag(LevelScene.TowerButton(0), new Vector3(-250, 220));
        Drag(LevelScene.BombButton(0), new Vector3(0, -500));
        Assert.Single(LevelScene.Towers());
        Assert.Empty(Active(level_factory.bombs));
        Assert.Equal(200, interface_controller.money);

        Drag(LevelScene.BombButton(0), new Vector3(200, -100));
        Transform bomb = Assert.Single(Active(level_factory.bombs));
        Assert.True((new Vector2(200, -100) - (Vector2)bomb.position).sqrMagnitude < 0.01f);
        Assert.Equal(150, interface_controller.money);

        // Short of money for either.
        interface_controller.setMoney(40);
        Drag(LevelScene.TowerButton(0), new Vector3(300, 200));
        Drag(LevelScene.BombButton(0), new Vector3(-200, -100));
        Assert.Single(LevelScene.Towers());
        Assert.Single(Active(level_factory.bombs));
        Assert.Equal(40, interface_controller.money);
        Assert.False(GameObject.Find("gun_ico").transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Each kind shoots its own way (bullets, homing rockets, a chained flash, blast rockets) at
    /// the nearer tank; the flash's chain and the blast also reach a tank beside it.
    /// </summary>
    [Theory]
    [InlineData(0, false)]
    [InlineData(1, false)]
    [InlineData(5, true)]
    [InlineData(7, true)]
    public void Each_tower_kind_hurts_an_enemy_in_range(int type, bool neighbourHurt)
    {
        LoadStage(0);
        tower_controller tower = Tower(type, new Vector3(0, 200));
        enemies_controller target = Tank(new Vector3(150, 200), 1000);
        enemies_controller neighbour = Tank(new Vector3(150, 240), 1000);
        enemies_controller far = Tank(new Vector3(700, 200), 1000);

        EngineHost.RunFor(2);
        Assert.True(Life(target) < 1);
        Assert.Equal(neighbourHurt, Life(neighbour) < 1);
        Assert.Equal(1, Life(far));
        Assert.Empty(EngineHost.Errors);

        // The shot's effect stays until its clip ends.
        Assert.True(tower.effects[0].activeSelf);
        tower.effects[0].GetComponent<TowerEffectController>().DisableOn();
        Assert.False(tower.effects[0].activeSelf);
    }

    [Fact]
    public void An_enemy_without_a_smoke_emitter_spawns_and_is_hurt_below_four_fifths()
    {
        LoadStage(0);
        ((GameObject)Resources.Load("prefabs/tanks/tank_0")).GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().lifeEmmiterTransform = null;
        Tower(0, new Vector3(0, 200));
        enemies_controller tank = Tank(new Vector3(150, 200), 100);

        Assert.True(EngineHost.RunUntil(() => Life(tank) < 0.8f, 5));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Fire_and_smoke_hide_once_their_time_is_up()
    {
        LoadStage(0);
        GameObject fire = new GameObject("fire");
        fire.AddComponent<fire_controller>().timeLife = 1;
        smoke_controller smoke = new GameObject("smoke").AddComponent<smoke_controller>();
        smoke.timeLife = 1;
        smoke.init(0);
        smoke.refresh(null);

        EngineHost.RunFor(0.5f);
        Assert.True(fire.activeSelf && smoke.gameObject.activeSelf);
        EngineHost.RunFor(0.6f);
        Assert.False(fire.activeSelf || smoke.gameObject.activeSelf);
        // Shown again from the pool, the smoke has its full time once more.
        smoke.refresh(null);
        EngineHost.RunFor(0.5f);
        Assert.True(smoke.gameObject.activeSelf);
    }

    [Fact]
    public void The_frost_tower_slows_the_tanks_in_front_of_it_without_hurting_them()
    {
        LoadStage(0);
        Transform snow = ((tower2_controller)Tower(2, new Vector3(0, 200))).snowEmitter.transform;
        enemies_controller tank = Tank(new Vector3(150, 200), 100, 1);
        float freeze = enemies_controller.totalFreeze;

        EngineHost.RunFor(0.5f);
        // Snow particles fly while it slows the tank.
        Assert.True(snow.GetChild(0).gameObject.activeSelf);
        Assert.True(enemies_controller.totalFreeze > freeze);
        Assert.True(tank.GetComponent<SpriteRenderer>().color.r < 1);
        Assert.False(tank.lifeLine.gameObject.activeSelf);
    }

    [Fact]
    public void A_bomb_blast_kills_what_it_reaches_and_each_kill_pays_its_price()
    {
        LoadStage(0);
        enemies_controller near = Tank(new Vector3(0, 0), 50, 0, 20);
        enemies_controller far = Tank(new Vector3(300, 0), 50, 0, 20);
        gun_parametrs p = level_loader.bombParametrs[0];
        level_factory.createBomb(0, Vector3.zero, p.radius, p.damage, p.price);
        bomb_controller bomb = Assert.Single(Active(level_factory.bombs)).GetComponent<bomb_controller>();
        EngineHost.Frame();

        bomb.bang(1);   // the drop clip's end
        Assert.False(near.gameObject.activeSelf);
        Assert.False(tank_controller.currentTanks.Contains(near.transform));
        Assert.True(far.gameObject.activeSelf);
        Assert.Equal(1, Life(far));
        Assert.Equal(320, interface_controller.money);
        Assert.Equal("320", LevelScene.HudText("money"));
        Assert.False(bomb.gameObject.activeSelf);
        Assert.NotEmpty(Active(level_factory.bangs));
    }

    [Fact]
    public void The_tower_menu_shows_a_tower_upgrades_it_and_sells_it()
    {
        LoadStage(0);
        tower_controller tower = Tower(0, new Vector3(-400, 200));
        interface_controller.setMoney(300);
        EngineHost.Click(LevelScene.ScreenPoint(tower.transform.position));
        EngineHost.RunFor(0.04f);
        tower_menu menu = LevelScene.TowerMenu;
        Assert.True(menu.GetComponent<Animator>().GetBool("show"));
        Assert.Equal("80", menu.updatePrice.text);
        Assert.Equal("50", menu.deletePrice.text);
        Assert.Equal(10f / 160, menu.damage.fillAmount, 4);
        Assert.Equal(4.5f / 10, menu.speedUpdate.fillAmount, 4);

        menu.updateTower();
        tower_controller upgraded = Assert.Single(LevelScene.Towers());
        Assert.NotSame(tower, upgraded);
        Assert.Equal(tower.transform.position, upgraded.transform.position);
        Assert.Equal(220, interface_controller.money);
        Assert.Equal("120", menu.updatePrice.text);
        Assert.Equal(1, menu.levelUpdate.fillAmount, 4);

        // Short of money the upgrade only closes the menu.
        interface_controller.setMoney(100);
        menu.updateTower();
        Assert.Same(upgraded, Assert.Single(LevelScene.Towers()));
        Assert.False(menu.GetComponent<Animator>().GetBool("show"));

        // Selling pays half of what the two levels cost (2 x 80).
        EngineHost.Click(LevelScene.ScreenPoint(upgraded.transform.position));
        EngineHost.RunFor(0.04f);
        menu.deleteTower();
        Assert.Empty(LevelScene.Towers());
        Assert.Equal(180, interface_controller.money);
        Assert.False(menu.GetComponent<Animator>().GetBool("show"));
    }

    [Fact]
    public void Shop_upgrades_and_the_daily_reward_strengthen_a_new_tower()
    {
        PrefManager.SetPref(PrefManager.PlayerBonus, 0, 10);
        PrefManager.SetPref(PrefManager.PlayerBonus, 1, 20);
        PrefManager.SetPref(PrefManager.RewardBonusDmg, 10);
        LoadStage(0);
        tower_controller tower = Tower(0, new Vector3(0, 200));
        Assert.Equal(10 * 1.1f * 1.1f / 160, tower.getDamageAmount(), 4);
        Assert.Equal(4 * 1.2f / 10, tower.getSpeedAmount(), 4);
        // The frost tower keeps its own rate.
        Assert.Equal(0.4f, Tower(2, new Vector3(0, -200)).getSpeedAmount(), 4);
    }
}
