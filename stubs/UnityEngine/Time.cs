// Stand-in for the Unity engine (UnityEngine.Time): advanced by the host's player loop one frame at a time. Not the engine.
namespace UnityEngine
{
    public static class Time
    {
        static float m_TimeScale = 1f;
        static float levelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// This equals time here, while Unity's moves in fixedDeltaTime steps.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static int captureFramerate { get; set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float timeScale
        {
            get { return m_TimeScale; }
            set { m_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // This grows only by the frame steps given here, while Unity's follows the real clock.
            realtimeSinceStartup += dt;
            deltaTime = dt * m_TimeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = levelLoadTime = 0f;
            frameCount = 0;
            m_TimeScale = 1f;
        }
    }
}
