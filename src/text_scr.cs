using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class text_scr : MonoBehaviour {
	/// <summary>
	/// Static, so the language is chosen once and all instances share it.
	/// </summary>
	public static LanguageManager lanMan;
	public string name;
	// Use this for initialization
	void Start () {
		// Only the first instance picks the system language. When that language is unsupported,
		// the manager's current language stays.
		if(lanMan==null){
			lanMan=LanguageManager.Instance;
			string systemLanguage = lanMan.GetSystemLanguageEnglishName();
			if (lanMan.IsLanguageSupportedEnglishName(systemLanguage))
			{
				// Change to a language that is supported by the app
				lanMan.ChangeLanguage(lanMan.GetSupportedSystemLanguageCode());
			}
		}
		// Needs a Text component on the same object.
		GetComponent<Text>().text=lanMan.GetTextValue(name);
	}
}
