/*
 * Loading screen between menu and level. It can first play a video ad, then loads the level scene
 * asynchronously while showing a percentage. The scene name joins idLevel with
 * SceneSwitcher.levelSceneName, so idLevel 3 loads "3" followed by that name. Once any level is
 * unlocked, the static isNeedShowPromo flag flips on every pass, so the ad is attempted on every
 * other load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class PreLoadSceneController : MonoBehaviour {

    public AsyncOperation gameScene;
    /// <summary>
    /// Static, so its value survives scene loads; this is what makes the alternation work across
    /// visits.
    /// </summary>
    public static bool isNeedShowPromo = false;

    /// <summary>
    /// Set by the caller before this scene loads; idLevel selects which level scene is loaded.
    /// </summary>
    public static int idLevel;
    public static int idStage;

    public Text text;
    public FadeController fade;

    IEnumerator Start()
    {
        text.text = string.Format("{0:N0}%", 0);
        yield return new WaitForSeconds(0.3f);
            // When UnlockLevel is 0, the ad step and the toggle are both skipped.
            if (PrefManager.GetIntPref(PrefManager.UnlockLevel) > 0)
            {
                if (isNeedShowPromo)
                {
                    ShowPromo();
                    // Polls once per frame until ShowPromo or the ad callback sets isEndShowPromo.
                    while (!isEndShowPromo)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                // Flips the flag after each pass: true becomes false after the ad, and false
                // becomes true for the next load.
                if (isNeedShowPromo)
                    isNeedShowPromo = false;
                else isNeedShowPromo = true;
            }

        gameScene = SceneManager.LoadSceneAsync(idLevel + SceneSwitcher.levelSceneName);
        // While activation is held back, Unity stops reporting progress at 0.9. The loop therefore
        // shows at most 90%, then jumps to 99% just before activation.
        gameScene.allowSceneActivation = false;
        while (gameScene.progress < 0.9f)
        {
            text.text = string.Format("{0:N0}%", gameScene.progress * 100);            
            yield return new WaitForEndOfFrame();
        }
        text.text = string.Format("{0:N0}%", 99);
        gameScene.allowSceneActivation = true;
    }

    /// <summary>
    /// Reset by ShowPromo; set true when no ad can be shown or when the ad callback returns any
    /// result.
    /// </summary>
    bool isEndShowPromo = false;
    void ShowPromo()
    {
        isEndShowPromo = false;
        // If ads are unsupported or uninitialised, or the "video" placement is not ready, the wait
        // ends at once so loading is never blocked.
        if (Advertisement.isSupported && Advertisement.isInitialized && Advertisement.IsReady("video"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("video", options);
        }
        else
            isEndShowPromo = true;
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                isEndShowPromo = true;
                break;
            case ShowResult.Skipped:
                isEndShowPromo = true;
                break;
            case ShowResult.Failed:
                isEndShowPromo = true;
                break;
        }
    }
}
