using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the engine's scenes: when a scene is loaded, the objects that the scene would
/// hold are built here (the project's components, blank placeholder art). Each scene's builder
/// lives in a file of its own (Scenes.*.cs).
/// </summary>
public static partial class Scenes
{
    /// <summary>Builds each scene that SceneManager loads from now on, and registers the prefabs.</summary>
    public static void Install()
    {
        SceneManager.sceneLoaded += Build;
        RegisterPrefabs();
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        string name = scene.name;
        if (name == SceneSwitcher.startSceneName) FirstScene();
        else if (name == SceneSwitcher.mainMenuSceneName) MainMenu();
        else if (name == SceneSwitcher.chooseSceneName) ChooseLevelMenu();
        else if (name == SceneSwitcher.magazineSceneName) Magazine();
        else if (name == SceneSwitcher.preloadSceneName) PreLoad();
        else if (name.EndsWith(SceneSwitcher.levelSceneName)) Level(int.Parse(name.Substring(0, name.Length - SceneSwitcher.levelSceneName.Length)));
    }
}
