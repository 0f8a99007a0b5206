// Stand-in for UnityEngine.Screen: the screen size (1280x720) and the sleep timeout.
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        static int m_width = 1280, m_height = 720;

        public static int width { get { return m_width; } }
        public static int height { get { return m_height; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            m_width = 1280;
            m_height = 720;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
