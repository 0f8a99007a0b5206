/*
 * Drives a panel that asks the player to rate this game or open another game's store page. The
 * static RATEOPEN flag is true while the panel is active. Button handlers save a preference
 * marking that prompt as handled, then set the animator's Close bool; DisableObject deactivates
 * the object.
 */
using UnityEngine;

public class PanelRateController : MonoBehaviour
{
    public Animator animator;

    public static bool RATEOPEN = false;

    private void OnEnable()
    {
        RATEOPEN = true;
    }

    private void OnDisable()
    {
        RATEOPEN = false;
    }

    public void DisableObject()
    {
        gameObject.SetActive(false);
    }

    public void Rate()
    {
        PrefManager.SetPref(PrefManager.IsShowRate, 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        animator.SetBool("Close", true);
    }

    public void OpenOther()
    {
        PrefManager.SetPref(PrefManager.IsShowNewGame, 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
        animator.SetBool("Close", true);
    }

    public void DisRate()
    {
        PrefManager.SetPref(PrefManager.IsShowRate, 1);
        animator.SetBool("Close", true);
    }

    public void DisOther()
    {
        PrefManager.SetPref(PrefManager.IsShowNewGame, 1);
        animator.SetBool("Close", true);
    }


    void Update()
    {
        // Escape closes the panel without saving either preference.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            animator.SetBool("Close", true);
        }
    }
}
