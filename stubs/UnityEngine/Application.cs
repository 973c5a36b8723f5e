// Stand-in for the Unity engine (UnityEngine.Application, SystemInfo): paths point at folders the host sets,
// the platform is a desktop player, level loads go through the host's scenes. Not the engine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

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

        /// <summary>A desktop player, the build the code's platform branches know as a desktop one.</summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// This stub always gives false, unlike Unity, which gives true when the game runs inside
        /// the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        /// <summary>
        /// This stub holds a fixed value that only changes if assigned. Unity reports the device's
        /// current connection state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// This stub gives a fixed string, where Unity reports the version of the engine actually
        /// running.
        /// </summary>
        public static string unityVersion { get { return "4.6.9f1"; } }
        public static string version = "1.0";
        public static string bundleIdentifier = "";
        /// <summary>
        /// This stub stays English unless assigned, where Unity reads the language of the operating
        /// system.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        static string Dir(string name)
        {
            string p = Path.Combine(root, name);
            Directory.CreateDirectory(p);
            return p.Replace('\\', '/');
        }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
        /// <summary>
        /// In this stub both registrations fill the one slot, so each replaces the other. Unity
        /// keeps the threaded handler apart from the main-thread one.
        /// </summary>
        public static void RegisterLogCallbackThreaded(LogCallback handler) { logCallback = handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback cb = logCallback;
            if (cb != null) cb(condition, stackTrace, type);
        }

        public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }
        public static int loadedLevel { get { return EngineHost.loadedLevel; } }
        public static bool isLoadingLevel { get { return EngineHost.IsLoading; } }

        /// <summary>Loads the level at the end of the frame, as the engine does.</summary>
        public static void LoadLevel(string name) { EngineHost.QueueLoad(name, false); }
        public static void LoadLevel(int index) { EngineHost.QueueLoad(EngineHost.SceneName(index), false); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.QueueLoad(levelName, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.QueueLoad(EngineHost.SceneName(index), false); }
        public static void LoadLevelAdditive(string name) { EngineHost.QueueLoad(name, true); }
        public static void LoadLevelAdditive(int index) { EngineHost.QueueLoad(EngineHost.SceneName(index), true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return EngineHost.QueueLoad(levelName, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return EngineHost.QueueLoad(EngineHost.SceneName(index), true); }

        /// <summary>Asks the host to stop; OnApplicationQuit is sent at the end of the frame.</summary>
        public static void Quit() { EngineHost.quitRequested = true; }

        /// <summary>No browser: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// This stub builds the value from the machine name, so machines sharing a name share it,
        /// unlike Unity's per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "headless-" + Environment.MachineName; } }
        public static string deviceModel { get { return "headless " + System.Runtime.InteropServices.RuntimeInformation.OSArchitecture; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static bool supportsVibration { get { return false; } }
    }
}
