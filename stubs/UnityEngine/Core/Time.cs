// Stands in for the engine's Time: frame time advanced by the Runner's frames.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static float s_LevelLoadTime;

        // Kept as a double, as the engine keeps it: a frame at a tiny timeScale still moves time on.
        static double s_Time;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float unscaled)
        {
            deltaTime = unscaled * timeScale;
            s_Time += (double)unscaled * timeScale;
            smoothDeltaTime = smoothDeltaTime == 0f ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
        }

        internal static void LevelLoaded()
        {
            s_LevelLoadTime = time;
        }

        internal static void Reset()
        {
            s_Time = 0;
            deltaTime = smoothDeltaTime = s_LevelLoadTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
