using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text textObject;
        public string localizedKey = "INSERT_KEY_HERE";

        // Use this for initialization
        void Start()
        {
            textObject = this.GetComponent<Text>();
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
            OnChangeLanguage(languageManager);
        }

#if !UNITY_3_0 && !UNITY_3_0_0 && !UNITY_3_1 && !UNITY_3_2 && !UNITY_3_3 && !UNITY_3_4 && !UNITY_3_5 && !UNITY_4_0 && !UNITY_4_0_1 && !UNITY_4_1 && !UNITY_4_2
        private void OnDestroy()
        {
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= new ChangeLanguageEventHandler(OnChangeLanguage);
            }
        }
#endif

        /// <summary>
        /// Change the language of your text if the user changes the current language.
        /// </summary>
        /// <param name="languageManager">Language manager.</param>
        private void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
