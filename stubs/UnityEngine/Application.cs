// Stand-in for UnityEngine.Application: persistent data path, identifier, OpenURL (recorded in
// EngineHost.OpenedUrls), Quit (sends OnApplicationQuit, sets EngineHost.QuitCalled), LoadLevelAsync, system language.
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10, Russian = 30
    }

    public static class Application
    {
        static string m_persistentDataPath;
        internal static SystemLanguage language = SystemLanguage.English;

        // A folder per program under the system's temp folder.
        public static string persistentDataPath
        {
            get
            {
                if (m_persistentDataPath == null)
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    string product = entry != null ? entry.GetName().Name : "game";
                    m_persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in", product);
                    Directory.CreateDirectory(m_persistentDataPath);
                }
                return m_persistentDataPath;
            }
        }

        /// <summary>
        /// A fixed identifier whatever the build; Unity returns the bundle identifier set in the
        /// player settings.
        /// </summary>
        public static string identifier { get { return "com.example.game"; } }
        public static SystemLanguage systemLanguage { get { return language; } }

        /// <summary>
        /// Nothing opens; Unity hands the URL to the system.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
        public static void Quit()
        {
            Engine.Broadcast(m => m.OnApplicationQuit, null);
            EngineHost.QuitCalled = true;
        }

        public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
    }
}
