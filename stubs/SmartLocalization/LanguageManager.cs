// Replacement for the SmartLocalization plugin's LanguageManager: reads the language files shipped
// in Resources/Localization/ (languages.xml lists them; <code>.xml holds
// <root><data name="KEY"><value>Text</value></data></root>), serves text by key, changes language
// and raises OnChangeLanguage. It starts in English; callers switch to the system language when
// it is supported.
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager : MonoBehaviour
    {
        private const string folder = "Localization/";
        private const string defaultLanguage = "en";

        private static LanguageManager instance;

        /// <summary>Kept on its own object across scene loads, made on first use.</summary>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<LanguageManager>();
                    instance.LoadLanguages();
                    instance.LoadLanguage(defaultLanguage);
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public event ChangeLanguageEventHandler OnChangeLanguage;

        // code -> English name, from languages.xml
        private readonly Dictionary<string, string> languages = new Dictionary<string, string>();
        private Dictionary<string, string> texts = new Dictionary<string, string>();
        private string currentLanguage;

        private void LoadLanguages()
        {
            foreach (XmlElement xml in Read("languages").SelectNodes("languages/language"))
                languages[xml.GetAttribute("code")] = xml.GetAttribute("name");
        }

        private static XmlDocument Read(string file)
        {
            TextAsset asset = (TextAsset)Resources.Load(folder + file, typeof(TextAsset));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(asset.text);
            return xmlDoc;
        }

        private void LoadLanguage(string code)
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            foreach (XmlElement xml in Read(code).SelectNodes("root/data"))
                loaded[xml.GetAttribute("name")] = xml["value"].InnerText;
            texts = loaded;
            currentLanguage = code;
        }

        /// <summary>Loads the language with this code and tells the listeners; unknown codes are ignored.</summary>
        public void ChangeLanguage(string languageCode)
        {
            if (!languages.ContainsKey(languageCode))
            {
                Debug.LogWarning("Language not supported: " + languageCode);
                return;
            }
            LoadLanguage(languageCode);
            if (OnChangeLanguage != null)
                OnChangeLanguage(this);
        }

        /// <summary>The text for the key in the current language, null when the file lacks it.</summary>
        public string GetTextValue(string key)
        {
            string text;
            if (key != null && texts.TryGetValue(key, out text))
                return text;
            Debug.LogWarning("No localized text for key: " + key + " (" + currentLanguage + ")");
            return null;
        }

        /// <summary>The system's language (Application.systemLanguage), e.g. "English" or "Russian".</summary>
        public string GetSystemLanguageEnglishName()
        {
            return Application.systemLanguage.ToString();
        }

        public bool IsLanguageSupportedEnglishName(string languageName)
        {
            return languages.ContainsValue(languageName);
        }

        /// <summary>The code of the system's language when a file holds it, otherwise English.</summary>
        public string GetSupportedSystemLanguageCode()
        {
            string name = GetSystemLanguageEnglishName();
            foreach (KeyValuePair<string, string> language in languages)
                if (language.Value == name)
                    return language.Key;
            return defaultLanguage;
        }

        /// <summary>The prefab registered under this key (Resources.Load).</summary>
        public GameObject GetPrefab(string key)
        {
            return Resources.Load(key) as GameObject;
        }
    }
}
