/*
 * Pressing Escape fades back to the main menu scene only when no rate panel is open, the choose
 * menu's Animator "Show" flag is false and FadeController.isClose is set.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class InterfaceChooseScene : MonoBehaviour 
{
	public GameObject chooseMenu;
	public FadeController fade;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if (!PanelRateController.RATEOPEN) 
			{
				if (!chooseMenu.GetComponent<Animator> ().GetBool ("Show") && FadeController.isClose) 
				{
					StartCoroutine (fade.StartSwitch (SceneSwitcher.mainMenuSceneName));
				}
			}
		}
	}
}
