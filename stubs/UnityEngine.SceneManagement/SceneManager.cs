// Stand-in for UnityEngine.SceneManagement: scene loads. A load destroys the objects not kept by
// DontDestroyOnLoad and raises sceneLoaded, whose handler (the host) builds the scene; Awake and
// OnEnable of what it builds wait until it returns. A load asked for during a frame happens at
// the end of that frame; LoadSceneAsync loads over frames (progress stops at 0.9 until
// allowSceneActivation).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        string m_name;

        internal Scene(string name) { m_name = name; }

        public string name { get { return m_name; } }
    }

    public static class SceneManager
    {
        static Scene active;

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
            active = new Scene(sceneName);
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
