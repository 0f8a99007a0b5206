// Stand-in for UnityEngine.Input: keys, mouse buttons and position, touches. The host sets them
// for coming frames (EngineHost.PressKey, MouseDown, MouseUp, Click, SetTouches).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mDown = new bool[3], mUp = new bool[3];
        static Vector3 m_mousePosition;
        static Touch[] m_touches = new Touch[0];
        // Host input waiting for its frame: (frame, change).
        static readonly List<KeyValuePair<int, Action>> scheduled = new List<KeyValuePair<int, Action>>();
        static Touch[] nextTouches;
        static int nextTouchesFrame = -1;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && mDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && mUp[button]; }
        public static Vector3 mousePosition { get { return m_mousePosition; } }
        public static int touchCount { get { return m_touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= m_touches.Length) throw new ArgumentException("Index out of bounds.");
            return m_touches[index];
        }

        internal static void Schedule(int frame, Action change) { scheduled.Add(new KeyValuePair<int, Action>(frame, change)); }

        internal static void KeyDown(KeyCode k) { down.Add(k); }
        internal static void KeyUp(KeyCode k) { up.Add(k); }
        internal static void ButtonDown(Vector2 p) { m_mousePosition = p; mDown[0] = true; }
        internal static void ButtonUp(Vector2 p) { m_mousePosition = p; mUp[0] = true; }

        internal static void SetTouches(int frame, Touch[] t)
        {
            nextTouches = t ?? new Touch[0];
            nextTouchesFrame = frame;
        }

        // Start of a frame: clear last frame's edges, apply what the host set for this frame.
        internal static void BeginFrame(int frame)
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) { mDown[i] = false; mUp[i] = false; }
            m_touches = nextTouchesFrame == frame ? nextTouches : new Touch[0];
            if (m_touches.Length > 0) m_mousePosition = m_touches[0].position;
            for (int i = 0; i < scheduled.Count; i++)
                if (scheduled[i].Key <= frame) scheduled[i].Value();
            scheduled.RemoveAll(e => e.Key <= frame);
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) { mDown[i] = mUp[i] = false; }
            m_mousePosition = Vector3.zero;
            m_touches = new Touch[0];
            nextTouches = null;
            nextTouchesFrame = -1;
            scheduled.Clear();
        }
    }
}
