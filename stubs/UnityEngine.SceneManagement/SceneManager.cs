// Stand-in for UnityEngine.SceneManagement: scene loads. A load destroys the objects not kept by
// DontDestroyOnLoad and raises sceneLoaded, whose handler (the host) builds the scene; Awake and
// OnEnable of what it builds wait until it returns. A load asked for during a frame happens at
// the end of that frame; LoadSceneAsync loads over frames (progress stops at 0.9 until
// allowSceneActivation).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        string m_name;
        int m_buildIndex;

        internal Scene(string name, int buildIndex) { m_name = name; m_buildIndex = buildIndex; }

        public string name { get { return m_name; } }
        // The order in which scene names were first loaded.
        public int buildIndex { get { return m_buildIndex; } }
    }

    public static class SceneManager
    {
        static Scene active;
        static readonly List<string> names = new List<string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame) Engine.queuedLoads.Add(sceneName);
            else Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadAsync(sceneName);
        }

        internal static void Load(string sceneName)
        {
            Engine.UnloadScene();
            if (!names.Contains(sceneName)) names.Add(sceneName);
            active = new Scene(sceneName, names.IndexOf(sceneName));
            Engine.suppress++;
            try
            {
                if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
            }
            finally
            {
                Engine.suppress--;
            }
            Engine.Sync();
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            active = default(Scene);
        }
    }
}
