// Stand-in for the Unity engine's device side (Screen, Input and touches fed by the host, QualitySettings,
// Handheld, Gizmos, GUI, Ping, the Android bridge classes): values held, nothing drawn or played. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static float dpi = 160f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input as the host feeds it: the touches and mouse buttons of the coming frames.</summary>
    public static class Input
    {
        static readonly List<Touch> current = new List<Touch>();
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] buttonsDown = new bool[3];
        static readonly bool[] buttonsUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return current.Count; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        /// <summary>The host sets the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            current.Clear();
            current.AddRange(touches);
        }

        /// <summary>The host sets an axis ("Mouse ScrollWheel"...) for the coming frames.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>The host presses or releases a mouse button for the coming frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            buttonsDown[button] = pressed && !buttons[button];
            buttonsUp[button] = !pressed && buttons[button];
            buttons[button] = pressed;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
        public static int antiAliasing;
    }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public static class Handheld
    {
        /// <summary>No screen: the movie is over as soon as it starts.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("PlayFullScreenMovie(" + path + ") skipped: no screen.");
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public sealed class GUISkin : Object
    {
    }

    /// <summary>Immediate-mode GUI: OnGUI is never called headless, so nothing here is drawn or clicked.</summary>
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
    }

    /// <summary>No network probe headless: a ping is done at once.</summary>
    public sealed class Ping
    {
        public Ping(string address) { }
        public bool isDone { get { return true; } }
        public void DestroyPing() { }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>The Android bridge: the code reaches it only on an Android player, never on this desktop one.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        protected AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
    }
}
