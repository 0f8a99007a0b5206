using System.Collections;
using UnityEngine;

/// <summary>
/// Fades out and switches the scene. isClose is true while no switch runs, so the buttons that
/// check it start only one switch; the next scene's FadeController sets it back.
/// </summary>
public class FadeController : MonoBehaviour
{
    public static bool isClose = true;

    void Awake()
    {
        isClose = true;
    }

    /// <summary>
    /// Runs as a coroutine of the caller. The wait is on scaled time, so callers set the time
    /// scale to 1 first.
    /// </summary>
    public IEnumerator StartSwitch(string scene)
    {
        isClose = false;
        yield return new WaitForSeconds(0.5f);
        SceneSwitcher.LoadScene(scene);
    }
}
