/*
 * Sets this object's UI Text font and its string from the SmartLocalization language manager,
 * looking the string up by the name field. Whichever of Start or Init runs first does the setup,
 * and the init flag stops the other from repeating it. The static lanMan is shared by every
 * instance, so only the first instance to set up fetches the manager and switches it to the system
 * language when that language is supported.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class Localization : MonoBehaviour {
	public static LanguageManager lanMan;

	public string name;
    bool init = false;
	// Use this for initialization
    void Start()
    {
        if (init == false)
        {
            if (lanMan == null)
            {
                lanMan = LanguageManager.Instance;
                string systemLanguage = lanMan.GetSystemLanguageEnglishName();
                if (lanMan.IsLanguageSupportedEnglishName(systemLanguage))
                {
                    // Change to a language that is supported by the app
                    lanMan.ChangeLanguage(lanMan.GetSupportedSystemLanguageCode());
                }
            }
            // The font comes from the Text on the "font" prefab, so that prefab needs a Text
            // component.
            GetComponent<Text>().font = lanMan.GetPrefab("font").GetComponent<Text>().font;
            GetComponent<Text>().text = lanMan.GetTextValue(name);
            init = true;
        }
	}

    public void Init()
    {
        if (init == false)
        {
            if (lanMan == null)
            {
                lanMan = LanguageManager.Instance;
                string systemLanguage = lanMan.GetSystemLanguageEnglishName();
                if (lanMan.IsLanguageSupportedEnglishName(systemLanguage))
                {
                    // Change to a language that is supported by the app
                    lanMan.ChangeLanguage(lanMan.GetSupportedSystemLanguageCode());
                }
            }
            GetComponent<Text>().font = lanMan.GetPrefab("font").GetComponent<Text>().font;
            GetComponent<Text>().text = lanMan.GetTextValue(name);
            init = true;
        }
    }
}
