// Stand-in for UnityEngine.Time: the frame's times, set by the host's frames. deltaTime is the
// frame time capped at maximumDeltaTime, times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double scaledTime;
        static float m_deltaTime;
        static float m_timeScale = 1f;
        static float m_fixedDeltaTime = 0.02f;
        static float m_maximumDeltaTime = 1f / 3f;
        static int m_frameCount;

        public static float time { get { return (float)scaledTime; } }
        public static float deltaTime { get { return m_deltaTime; } }
        internal static int frameCount { get { return m_frameCount; } }
        public static float timeScale { get { return m_timeScale; } set { m_timeScale = value < 0f ? 0f : value; } }
        public static float fixedDeltaTime { get { return m_fixedDeltaTime; } set { m_fixedDeltaTime = value; } }
        public static float maximumDeltaTime { get { return m_maximumDeltaTime; } set { m_maximumDeltaTime = value; } }

        internal static void Advance(float dt)
        {
            m_frameCount++;
            m_deltaTime = System.Math.Min(dt, m_maximumDeltaTime) * m_timeScale;
            scaledTime += m_deltaTime;
        }

        internal static void Reset()
        {
            scaledTime = 0;
            m_deltaTime = 0f;
            m_timeScale = 1f;
            m_fixedDeltaTime = 0.02f;
            m_maximumDeltaTime = 1f / 3f;
            m_frameCount = 0;
        }
    }
}
