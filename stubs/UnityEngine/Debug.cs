// Stand-in for UnityEngine.Debug: the console log. Quiet unless the environment variable
// UNITY_STANDIN_LOG is set; then messages go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static bool On { get { return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_STANDIN_LOG")); } }

        static void Write(string kind, object message)
        {
            if (On) Console.Error.WriteLine(kind + message);
        }

        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }
}
