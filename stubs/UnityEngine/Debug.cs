// Stand-in for the Unity engine (UnityEngine.Debug, LogType, Application's log callback): not the engine.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild = true;

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void Log(object message, Object context) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogError(object message, Object context) { Write(message, LogType.Error); }
        public static void LogException(Exception e) { Write(e, LogType.Exception); }
        public static void LogException(Exception e, Object context) { Write(e, LogType.Exception); }

        /// <summary>
        /// Text goes to standard error and to Application's log callback; the context object is
        /// ignored.
        /// </summary>
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + type + "] " + text);
            Application.RaiseLog(text, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
    }
}
