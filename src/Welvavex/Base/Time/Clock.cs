using System.Diagnostics;

namespace Welvavex.Base.Time
{
    /// <summary>
    /// The game's clock, stepped once a frame by Update. The system times measure real time between
    /// two Updates, scaled by the C# time scale (0 stops them, 1 runs them); the Unity times are the
    /// engine's frame time, scaled by the engine's time scale.
    /// </summary>
    public class Clock
    {
        private static Clock instance;

        private Stopwatch watch = Stopwatch.StartNew();
        private long lastMiliSec = 0;
        private int cShapeTimeScale = 1;
        private long sysDeltaTimeMiliSec = 0;

        public static Clock GetInstance()
        {
            if (instance == null)
            {
                instance = new Clock();
            }

            return instance;
        }

        public void Update()
        {
            long now = watch.ElapsedMilliseconds;
            sysDeltaTimeMiliSec = (now - lastMiliSec) * cShapeTimeScale;
            lastMiliSec = now;
        }

        /// <summary>
        /// Milliseconds of the last frame.
        /// </summary>
        public long SysDeltaTime
        {
            get { return sysDeltaTimeMiliSec; }
        }

        public long SysDeltaTimeMiliSec
        {
            get { return sysDeltaTimeMiliSec; }
        }

        public float SysDeltaTimeSec
        {
            get { return sysDeltaTimeMiliSec * 0.001f; }
        }

        public int GetCShapeTimeScale()
        {
            return cShapeTimeScale;
        }

        public void SetCShapeTimeScale(int scale)
        {
            cShapeTimeScale = scale;
        }

        public float GetUnityTimeScale()
        {
            return UnityEngine.Time.timeScale;
        }

        public void SetUnityTimeScale(float scale)
        {
            UnityEngine.Time.timeScale = scale;
        }

        public float GetUnityDeltaTime()
        {
            return UnityEngine.Time.deltaTime;
        }

        public float GetUnityDeltaTimeMiliSec()
        {
            return UnityEngine.Time.deltaTime * 1000.0f;
        }

        public float GetRealtimeSinceStartup()
        {
            return UnityEngine.Time.realtimeSinceStartup;
        }
    }
}
