/*
 * Settings panel that toggles music and sound effects. Each toggle flips its GameParametrs flag
 * and stores 1 or 0 in prefs, which LoadGame reads at start-up. A button is tinted chooseColor
 * when its sound is off and white when on. The music toggle also enables or disables the
 * AudioSource on the object named "Sound Track".
 */
using UnityEngine;
using UnityEngine.UI;

public class settings_menu_controller : MonoBehaviour {

    public Image sound;
    public Image effect;
    public Color chooseColor;
    public Animator canvas;
    // Use this for initialization
    void Start()
    {
        if (!GameParametrs.ISSOUND)
        {
            sound.color = chooseColor;
        }else
        {
            // "Sound Track" is looked up by name here and in muteMusic, so an object with that
            // exact name must exist in the scene.
            GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled = true;
        }

        if (!GameParametrs.ISEFFECT)
        {
            effect.color = chooseColor;
        }
    }
	void Update () {
		
        // Escape closes the panel only while the canvas Animator reports "ShowSettings" as true.
        if (Input.GetKeyUp(KeyCode.Escape) && canvas.GetBool("ShowSettings"))
        {
            backToMainMenu();
        }

	}

    public void backToMainMenu()
    {
        transform.parent.GetComponent<Animator>().SetBool("ShowSettings", false);
    }


    public void muteMusic()
    {
        // Toggle: on becomes off and stores 0 with the tint; off becomes on and stores 1 with
        // white.
        if (GameParametrs.ISSOUND)
        {
            sound.color = chooseColor;
            GameParametrs.ISSOUND = false;
            PrefManager.SetPref(PrefManager.SoundMusic, 0);
            GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled = false;
        }else if (!GameParametrs.ISSOUND)
        {
            sound.color = Color.white;
            GameParametrs.ISSOUND = true;
            PrefManager.SetPref(PrefManager.SoundMusic, 1);
            GameObject.Find("Sound Track").GetComponent<AudioSource>().enabled = true;
        }
    }

    public void muteEffect()
    {
        // Same toggle as muteMusic, but without an audio source to switch.
        if (GameParametrs.ISEFFECT)
        {
            effect.color = chooseColor;
            GameParametrs.ISEFFECT = false;
            PrefManager.SetPref(PrefManager.SoundEffect, 0);
        }else if (!GameParametrs.ISEFFECT)
        {
            effect.color = Color.white;
            GameParametrs.ISEFFECT = true;
            PrefManager.SetPref(PrefManager.SoundEffect, 1);
        }
    }
}
