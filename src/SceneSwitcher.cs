using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Класс управляющий сценами.
/// </summary>
public class SceneSwitcher : MonoBehaviour
{
    public static string startSceneName = "first_scene";
    public static string mainMenuSceneName = "main_menu";
    public static string chooseSceneName="choose_level_menu";
    public static string magazineSceneName="magazine";
    public static string preloadSceneName="pre_load_game";
    /// <summary>
    /// This is a suffix, not a full name. The level number goes in front of it.
    /// </summary>
    public static string levelSceneName="_level";

    /// <summary>
    /// Загрузка новой сцены.
    /// </summary>
    /// <param name="scene">Название сцены.</param>
    public static void LoadScene(string scene)
    {
        // Loads the scene synchronously, replacing the current scene.
        SceneManager.LoadScene(scene);
    }
	/// <summary>
	/// Загрузка новой сцены.
	/// </summary>
	/// <param name="scene">Название сцены.</param>
	public static IEnumerator LoadScene(string scene,int arg)
	{
        // Puts the number first, so (levelSceneName, 5) loads "5_level". This only runs when
        // started with StartCoroutine.
        yield return SceneManager.LoadSceneAsync(arg + scene);
	}

}
