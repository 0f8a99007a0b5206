/*
 * Drives the game through EngineHost frames. It loads the start scene and runs until the main menu
 * is active, then loads level 0, stage 0, and builds one tower by a simulated press and drag from
 * a build button. Then it starts the waves and steps frames, printing wave, lives and money
 * whenever one changes, until the win or lose menu opens or the frame cap is reached.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: boots the first scene to the main menu, then plays stage 0 of level 0
/// with one tower until the win or the lose menu opens.
/// </summary>
static class Program
{
    static void Main()
    {
        Scenes.Install();

        SceneManager.LoadScene(SceneSwitcher.startSceneName);
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == SceneSwitcher.mainMenuSceneName, 30f);
        Console.WriteLine("signed in: " + Social.localUser.authenticated);
        Console.WriteLine("visits counted: " + PrefManager.GetIntPref(PrefManager.NumSessions));
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);

        // As the preload scene does.
        PreLoadSceneController.idLevel = 0;
        PreLoadSceneController.idStage = 0;
        // The scene name is the level number followed by SceneSwitcher.levelSceneName, so level 0
        // gives "0" plus that name.
        SceneManager.LoadScene(PreLoadSceneController.idLevel + SceneSwitcher.levelSceneName);
        EngineHost.Frame();
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", stage " + PreLoadSceneController.idStage);

        // A machine-gun tower: press its build button, drag onto the map, release.
        Vector3 spot = new Vector3(0, 0, 0);
        EngineHost.MouseDown(LevelScene.ScreenPoint(LevelScene.TowerButton(0).transform.position));
        // The press is held for 0.2 seconds of game time, then released over the world origin,
        // where the tower is dropped.
        EngineHost.RunFor(0.2f);
        EngineHost.MouseUp(LevelScene.ScreenPoint(spot));
        EngineHost.Frame();
        Console.WriteLine("towers built: " + LevelScene.Towers().Count + ", money " + interface_controller.money);

        LevelScene.Game.startLines();
        // Starting at -1 makes the first frame print unless all three HUD values are -1.
        int wave = -1, life = -1, money = -1;
        // The cap of 20000 frames ends the loop when neither menu opens; the report below then
        // prints "no end reached".
        for (int frame = 0; frame < 20000; frame++)
        {
            EngineHost.Frame();
            if (interface_controller.wave != wave || interface_controller.life != life || interface_controller.money != money)
            {
                wave = interface_controller.wave;
                life = interface_controller.life;
                money = interface_controller.money;
                Console.WriteLine(string.Format("t={0,5:F1}s wave {1}/{2} lives {3} money {4}", Time.time, wave, interface_controller.maxWave, life, money));
            }
            if (LevelScene.WinMenu.activeSelf || LevelScene.LoseMenu.activeSelf)
                break;
        }
        if (LevelScene.WinMenu.activeSelf)
            Console.WriteLine("win: score " + LevelScene.WinMenu.GetComponent<WinGameMenu>().scoreText.text + ", coins earned " + WinGameMenu.earnMoney);
        else
            Console.WriteLine(LevelScene.LoseMenu.activeSelf ? "lost" : "no end reached");
        foreach (Exception e in EngineHost.Errors)
            Console.WriteLine("error: " + e.Message);
    }
}
