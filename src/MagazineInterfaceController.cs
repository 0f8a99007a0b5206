/*
 * Escape goes back to the choose scene through the fade, but only while FadeController.isClose is
 * set.
 */
using UnityEngine;

public class MagazineInterfaceController : MonoBehaviour 
{
	public FadeController fade;

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && FadeController.isClose)
		{
			StartCoroutine(fade.StartSwitch(SceneSwitcher.chooseSceneName));
		}
	}
}
