using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, empty prefs and the host's scene builders installed.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Install();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    /// <summary>Opens a stage of level 0 as the preload scene does, and runs its first frame.</summary>
    internal static void LoadStage(int stage)
    {
        PreLoadSceneController.idLevel = 0;
        PreLoadSceneController.idStage = stage;
        SceneManager.LoadScene("0_level");
        EngineHost.Frame();
    }

    /// <summary>A first-level tower of the loaded level, built by level_factory.</summary>
    internal static tower_controller Tower(int type, Vector3 pos, float angle = 0)
    {
        gun_parametrs p = level_loader.towerParametrs[type][0];
        return level_factory.createTower(type, 0, Quaternion.Euler(0, 0, angle), pos, p.radius, p.damage, p.vFire, p.vBullet, p.price)
            .GetComponent<tower_controller>();
    }
}
