using UnityEngine;
using UnityEngine.UI;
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

    /// <summary>An empty object under parent (at the root when parent is null).</summary>
    internal static GameObject Obj(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    internal static Text Label(string name, Transform parent) { return Obj(name, parent).AddComponent<Text>(); }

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
