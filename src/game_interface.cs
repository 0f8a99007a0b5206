/*
 * Handles the in-level buttons: play/pause, the double-speed toggle, starting the road lines and
 * opening the game menu. State is held in which object of each pair is active. A visible stop
 * button means the game is playing, and a visible acceleration_on means double speed.
 */
using UnityEngine;

public class game_interface : MonoBehaviour
{
    public GameObject play;
    public GameObject stop;

    public GameObject acceleration_on;
    public GameObject acceleration_off;

    public GameObject game_menu;

    public GameObject road;

    public GameObject start;
    
    public void pauseGame()
    {
        play.SetActive(true);
        stop.SetActive(false);
        GameParametrs.ISPLAY = false;
    }

    public void playGame()
    {
        GameParametrs.ISPLAY = true;
        play.SetActive(false);
        stop.SetActive(true);
        // On resume, restores the speed the player chose: scale 2 if acceleration is on, otherwise
        // 1.
        if (acceleration_on.activeSelf)
        {
            camera_controller.SetTimeScale(2f);
        }
        else
        {
            camera_controller.SetTimeScale(1f);
        }
    }

    public void acselGame()
    {
        if (acceleration_off.activeSelf)
        {
            acceleration_on.SetActive(true);
            acceleration_off.SetActive(false);
            // Time scale changes only while playing; when paused, the new choice takes effect on
            // the next playGame.
            if (stop.activeSelf)
            {
                camera_controller.SetTimeScale(2f);
            }
        }
        else
        {
            acceleration_on.SetActive(false);
            acceleration_off.SetActive(true);
            if (stop.activeSelf)
            {
                camera_controller.SetTimeScale(1f);
            }
        }
    }

    public void startLines()
    {
        road.GetComponent<road_controller>().StartLine();
        // Hiding the start button keeps the lines from being started twice from this UI.
        start.SetActive(false);
    }
    public void callMenu()
    {
        game_menu_interface.isGameMenuActive = true;
        game_menu.SetActive(true);
    }
}
