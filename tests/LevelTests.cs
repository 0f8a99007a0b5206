/*
 * Plays stage 0 of level 0, and stage 1 once, through level_loader and road_controller. It checks
 * the waves, lives, the lose menu, road marks, saved stage progress, towers kept after a win, and
 * how many tower levels load. Waves run when startLines is called and the engine is stepped with
 * RunUntil until a menu shows. The road-mark test compares each mark with the loaded tracks
 * through a point-to-segment distance. Prefs set before LoadStage shape what the loader builds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The level scene as the preload scene opens it: level_loader, road_controller's waves, road
/// marks, the lose menu, and the towers kept between stages and within a stage.
/// </summary>
public class LevelTests : GameTest
{
    [Fact]
    public void Waves_of_tanks_and_planes_run_the_roads_to_the_win_menu()
    {
        LoadStage(0);
        // A fresh stage shows 300 money, 20 lives and wave 0 of 3.
        Assert.Equal("300", LevelScene.HudText("money"));
        Assert.Equal("20", LevelScene.HudText("live"));
        Assert.Equal("0/3", LevelScene.HudText("wave"));

        LevelScene.Game.startLines();
        // The Start button hides, so the waves run once.
        Assert.False(LevelScene.Game.start.activeSelf);
        int tanks = 0, planes = 0;
        bool shadowFollows = false;
        Assert.True(EngineHost.RunUntil(() =>
        {
            // The enemy counts rise and fall during the run, so the highest value seen is kept.
            tanks = Mathf.Max(tanks, tank_controller.currentTanks.Count);
            planes = Mathf.Max(planes, plane_controller.currentPlanes.Count);
            // A plane's shadow keeps its offset as the plane flies.
            Transform plane = plane_controller.currentPlanes.Count > 0 ? plane_controller.currentPlanes[0] : null;
            if (plane != null && plane.Find("shadow") != null)
                shadowFollows |= plane.Find("shadow").position == plane.position + new Vector3(15, -15, 0);
            return LevelScene.WinMenu.activeSelf;
        }, 200));

        // With no tower every one of the 11 enemies reaches its road's end.
        Assert.True(tanks > 0 && planes > 0);
        Assert.True(shadowFollows);
        // 20 lives less 11 enemies leaves 9.
        Assert.Equal(9, interface_controller.life);
        Assert.Equal("3/3", LevelScene.HudText("wave"));
        Assert.True(WinGameMenu.IsShow);
        Assert.True(PrefManager.HasPref(PrefManager.LevelStageScore, 0, 0));
    }

    [Fact]
    public void Each_enemy_at_the_end_costs_a_life_and_the_last_opens_the_lose_menu()
    {
        LoadStage(0);
        // With two lives, the first enemy at the end leaves 1 and the second opens the lose menu.
        interface_controller.life = 2;
        LevelScene.Game.startLines();

        Assert.True(EngineHost.RunUntil(() => interface_controller.life < 2, 60));
        Assert.Equal("1", LevelScene.HudText("live"));
        Assert.False(LevelScene.LoseMenu.activeSelf);

        Assert.True(EngineHost.RunUntil(() => LevelScene.LoseMenu.activeSelf, 10));
        Assert.Equal(0, interface_controller.life);
        Assert.True(LoseGameMenu.IsShow);
        Assert.False(GameParametrs.ISPLAY);
        // Five more seconds after the loss must not open the win menu.
        EngineHost.RunFor(5);
        Assert.False(LevelScene.WinMenu.activeSelf);
    }

    [Fact]
    public void Road_marks_lie_along_the_tracks_from_start_to_end()
    {
        LoadStage(0);
        List<List<Vector3>> tracks = level_factory.road.road[0];
        Transform marks = GameObject.Find("level/roads").transform.Find("ground road/road_0");

        // In integer arithmetic the bound is 2 × 2000 / 40 = 100, times 0.8, so more than 80 marks
        // are required.
        Assert.True(marks.childCount > 2 * 2000 / 40 * 0.8f);
        bool nearEnd = false;
        foreach (Transform mark in marks)
        {
            float best = float.MaxValue;
            foreach (List<Vector3> track in tracks)
                for (int i = 1; i < track.Count; i++)
                    best = Mathf.Min(best, DistanceToSegment(mark.position, track[i - 1], track[i]));
            // Each mark must lie within 40 of some segment of a track on road 0.
            Assert.True(best < 40, "mark off the road at " + mark.position);
            // At least one mark must lie within 50 of the first track's last point.
            nearEnd |= (mark.position - tracks[0][tracks[0].Count - 1]).sqrMagnitude < 50 * 50;
        }
        // The first mark sits exactly on the first track's start, compared in x and y only.
        Assert.Equal(new Vector2(tracks[0][0].x, tracks[0][0].y), (Vector2)marks.GetChild(0).position);
        Assert.True(nearEnd);
    }

    /// <summary>
    /// Projects p onto segment ab in the xy plane, where the Vector2 conversion drops z. It clamps
    /// t to [0, 1] to stay on the segment and returns the distance to that point. For a = (0,0), b
    /// = (10,0) and p = (15,3), t = 1.5 clamps to 1, and the result is |(5,3)| ≈ 5.83.
    /// </summary>
    static float DistanceToSegment(Vector3 p, Vector3 a, Vector3 b)
    {
        Vector2 ab = b - a, ap = p - a;
        float t = Mathf.Clamp01(Vector2.Dot(ap, ab) / ab.sqrMagnitude);
        return (ap - ab * t).magnitude;
    }

    [Fact]
    public void A_stage_in_progress_is_rebuilt_until_its_save_is_deleted()
    {
        LoadStage(0);
        // A type 1 tower turned 90° and money of 123 are saved as progress.
        Tower(1, new Vector3(200, -300), 90);
        interface_controller.setMoney(123);
        LevelScene.StageSaver.SaveProgressStage();

        // Reloading the stage rebuilds the tower with its place and angle, and restores the money.
        LoadStage(0);
        tower_controller tower = Assert.Single(LevelScene.Towers());
        Assert.IsType<tower1_controller>(tower);
        Assert.Equal(new Vector3(200, -300), tower.transform.position);
        Assert.Equal(90, tower.transform.eulerAngles.z, 3);
        Assert.Equal("123", LevelScene.HudText("money"));

        // Once the save is deleted, a reload starts with no towers and the default 300.
        LevelScene.StageSaver.DeleteProgressStage();
        LoadStage(0);
        Assert.Empty(LevelScene.Towers());
        Assert.Equal(300, interface_controller.money);
    }

    [Fact]
    public void Towers_kept_after_a_won_stage_are_built_at_the_next_one()
    {
        LoadStage(0);
        Tower(0, new Vector3(-300, 200), 0);
        Tower(2, new Vector3(300, -150), 180);
        // Winning stores these towers for the next stage.
        LevelScene.WinMenu.GetComponent<WinGameMenu>().Win();

        // Stage 1 builds both towers in the order they were built, and starts with 400 money.
        LoadStage(1);
        List<tower_controller> towers = LevelScene.Towers();
        Assert.Equal(2, towers.Count);
        Assert.IsType<tower0_controller>(towers[0]);
        Assert.Equal(new Vector3(300, -150), towers[1].transform.position);
        Assert.Equal(400, interface_controller.money);
    }

    [Fact]
    public void Tower_levels_past_the_third_open_only_when_bought()
    {
        // With these three prefs set, only type 1 loads past three levels, reaching five. Type 2,
        // set by one of the prefs, keeps three, the same as type 0, which has none set.
        PrefManager.SetPref(PrefManager.TowerBonus, 1, 0, 1);
        PrefManager.SetPref(PrefManager.TowerBonus, 1, 1, 1);
        PrefManager.SetPref(PrefManager.TowerBonus, 2, 1, 1);
        LoadStage(0);
        Assert.Equal(3, level_loader.towerParametrs[0].Count);
        Assert.Equal(5, level_loader.towerParametrs[1].Count);
        Assert.Equal(3, level_loader.towerParametrs[2].Count);
    }
}
