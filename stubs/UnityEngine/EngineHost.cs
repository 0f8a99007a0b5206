// HOST-ONLY API of the UnityEngine stand-in: this is NOT part of Unity's API. The host (example/)
// and the tests play the engine's part with it: run frames, give input for the coming frames,
// register prefabs, pause the game, and read what the game asked of the platform (URLs opened, quit).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Application.OpenURL records the address here; Application.Quit sets QuitCalled.
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled;

        // Exceptions thrown by scripts during messages and coroutines (logged, as Unity does).
        public static List<Exception> Errors { get { return Engine.errors; } }

        // What Application.systemLanguage reports (English after Reset).
        public static SystemLanguage SystemLanguage
        {
            get { return Application.language; }
            set { Application.language = value; }
        }

        // Destroys every object (DontDestroyOnLoad ones and prefabs too), clears sceneLoaded
        // handlers and resets time, input, screen and the active scene. PlayerPrefs stay.
        public static void Reset()
        {
            Engine.Reset();
            OpenedUrls.Clear();
            QuitCalled = false;
        }

        // One frame: Start, input, OnMouseDown, Update, coroutines, LateUpdate, triggers,
        // visibility, end-of-frame coroutines, async loads, destroys, scene loads asked for.
        public static void Frame(float deltaTime = 0.02f) { Engine.Frame(deltaTime); }

        public static void RunFor(float seconds, float deltaTime = 0.02f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame(deltaTime);
        }

        // Frames until done() holds (checked before each frame); false if maxSeconds pass first.
        public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 0.02f)
        {
            double t = 0;
            while (!done())
            {
                if (t >= maxSeconds - 1e-6) return false;
                Frame(deltaTime);
                t += deltaTime;
            }
            return true;
        }

        // The system sends the game to the background (true) and back (false): OnApplicationPause.
        public static void Pause(bool paused) { Engine.Broadcast(m => m.OnApplicationPause, paused); }

        // Down for the next frame, up the frame after.
        public static void PressKey(KeyCode key)
        {
            int f = Time.frameCount;
            Input.Schedule(f + 1, () => Input.KeyDown(key));
            Input.Schedule(f + 2, () => Input.KeyUp(key));
        }

        // Mouse button 0 at a screen point (pixels, origin bottom-left) in the next frame.
        public static void MouseDown(Vector2 screenPoint) { Input.Schedule(Time.frameCount + 1, () => Input.ButtonDown(screenPoint)); }
        public static void MouseUp(Vector2 screenPoint) { Input.Schedule(Time.frameCount + 1, () => Input.ButtonUp(screenPoint)); }

        public static void Click(Vector2 screenPoint)
        {
            int f = Time.frameCount;
            Input.Schedule(f + 1, () => Input.ButtonDown(screenPoint));
            Input.Schedule(f + 2, () => Input.ButtonUp(screenPoint));
        }

        // The touches of the next frame only (the mouse position follows the first one).
        public static void SetTouches(params Touch[] touches) { Input.SetTouches(Time.frameCount + 1, touches); }

        // Marks the hierarchy as an asset: out of the scene, no messages, not found by Find, kept
        // over scene loads; Resources.Load(path) returns it and Instantiate clones it.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Engine.MakeAsset(prefab);
            Resources.assets[path] = prefab;
        }
    }
}
