// Stand-in for UnityEngine.Application: paths, platform, OpenURL (recorded in
// EngineHost.OpenedUrls), Quit (sets EngineHost.QuitCalled), LoadLevelAsync, system language.
using System;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6,
        Czech = 7, Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13,
        French = 14, German = 15, Greek = 16, Hebrew = 17, Hugarian = 18, Hungarian = 18, Icelandic = 19,
        Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25,
        Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31,
        Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38,
        Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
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

        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string identifier { get { return "com.example.game"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage { get { return language; } }

        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
        public static void Quit() { EngineHost.QuitCalled = true; }

        public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
    }
}
