/*
 * Works as a radio highlight: opening one button hides the on object of every sibling, itself
 * included, then shows its own.
 */
using UnityEngine;

public class MagazineChooseButtonController : MonoBehaviour {
	
	public GameObject on;

	public void OpenSubMagazineLight()
	{
		for (int i = 0; i < this.transform.parent.childCount; ++i)
		{
			this.transform.parent.GetChild(i).GetComponent<MagazineChooseButtonController>().CloseSubMagazineLight();
		}
		this.on.SetActive(true);
	}

	public void CloseSubMagazineLight()
	{
		this.on.SetActive(false);
	}
}
