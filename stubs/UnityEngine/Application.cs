// Stand-in for the Unity engine (UnityEngine.Application, SystemInfo): paths point at folders the host sets. Not the engine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallback;
        static string root = Path.Combine(Path.GetTempPath(), "welvavex");

        /// <summary>The host sets the folder under which the data paths lie.</summary>
        public static void SetDataRoot(string path) { root = path; }

        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string streamingAssetsPath { get { return Dir("streaming"); } }
        public static string dataPath { get { return Dir("data"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }

        static string Dir(string name)
        {
            string p = Path.Combine(root, name);
            Directory.CreateDirectory(p);
            return p.Replace('\\', '/');
        }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback cb = logCallback;
            if (cb != null) cb(condition, stackTrace, type);
        }
    }

    public static class SystemInfo
    {
        public static string deviceName = Environment.MachineName;
        public static string deviceUniqueIdentifier = "headless-" + Environment.MachineName;
        public static string deviceModel = "headless";
        public static string operatingSystem = Environment.OSVersion.ToString();
    }
}
