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
        public static bool fullScreen;
        public static bool showCursor = true;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait;
        public static bool autorotateToPortraitUpsideDown;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input as the host feeds it: touches, the mouse and keys held for the next frames.</summary>
    public static class Input
    {
        static readonly List<Touch> current = new List<Touch>();
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] buttonsDown = new bool[3];
        static readonly bool[] buttonsUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool anyKey { get { return buttons[0] || buttons[1] || buttons[2]; } }
        public static int touchCount { get { return current.Count; } }
        public static Touch[] touches { get { return current.ToArray(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static float GetAxis(string axisName) { return 0f; }

        /// <summary>The host sets the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] current)
        {
            Input.current.Clear();
            Input.current.AddRange(current);
        }

        /// <summary>The host sets a mouse button for the coming frame (down/up flags follow from the change).</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            buttonsDown[button] = pressed && !buttons[button];
            buttonsUp[button] = !pressed && buttons[button];
            buttons[button] = pressed;
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278, Menu = 319, Mouse0 = 323 }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
        public static int antiAliasing;
        public static int masterTextureLimit;
        public static int GetQualityLevel() { return 0; }
        public static void SetQualityLevel(int index) { }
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
        public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
        public static void Vibrate() { }
        public static void SetActivityIndicatorStyle(int style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class GUIStyle
    {
        public int fontSize;
        public Color normalTextColor = Color.white;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; normalTextColor = other.normalTextColor; }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle box = new GUIStyle();
    }

    /// <summary>Immediate-mode GUI: OnGUI is never called headless, so nothing here is drawn or clicked.</summary>
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextField(Rect position, string text, GUIStyle style) { return text; }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public sealed class Ping
    {
        public Ping(string address) { ip = address; }
        public string ip { get; private set; }
        public bool isDone { get { return true; } }
        public int time { get { return -1; } }
        public void DestroyPing() { }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>The Android bridge: the code reaches it only on an Android player, never on this desktop one.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        protected AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public T Call<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public void CallStatic(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new PlatformNotSupportedException("Android Java bridge: not an Android player."); }
    }
}
