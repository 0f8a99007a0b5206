/*
 * On enable, runs the Localization Init on myName first, then copies its text and font into
 * magazineName, and hides the no-ads and unreal-unlock buttons when their prefs are already set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubMagazineDonate : MonoBehaviour {

    public Text magazineName;
    public Text myName;
    public GameObject noAdButton, unrealButton;

	void OnEnable () {
        myName.GetComponent<Localization>().Init();
        magazineName.text = myName.text;
        magazineName.font = myName.font;
        if (PrefManager.HasPref(PrefManager.NoAD))
        {
            noAdButton.SetActive(false);
        }
        if (PrefManager.HasPref(PrefManager.IsUnrealUnlock))
        {
            unrealButton.SetActive(false);
        }

    }

}
