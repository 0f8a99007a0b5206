using UnityEngine;

/// <summary>
/// The "Cloud" panel of the main menu: saves the game's prefs to the cloud or loads them back
/// through SaveOnlineController. The wait panel stays up until SaveOnlineController calls
/// CloseWaitStart.
/// </summary>
public class cloud_menu_controller : MonoBehaviour {

    public GameObject wait;
    public Animator canvas;

    void Update()
    {
        // Key-up, as in settings_menu_controller, so the same Back press does not quit the app.
        if (Input.GetKeyUp(KeyCode.Escape) && canvas.GetBool("ShowCloud"))
        {
            backToMainMenu();
        }
    }

    public void backToMainMenu()
    {
        transform.parent.GetComponent<Animator>().SetBool("ShowCloud", false);
    }

    public void SaveToCloud()
    {
        wait.SetActive(true);
        SaveOnlineController.WriteData(true);
    }

    public void LoadFromCloud()
    {
        wait.SetActive(true);
        SaveOnlineController.ReadData(true);
    }

    public void CloseWaitStart()
    {
        wait.SetActive(false);
    }
}
