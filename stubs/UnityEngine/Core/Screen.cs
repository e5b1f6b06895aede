// Stands in for the engine's Screen, Resolution, SleepTimeout, QualitySettings and Cursor: plain held values.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = 1920, height = 1080 }; }
        }

        /// <summary>
        /// The fullscreen argument is ignored here. The engine also switches the window into or out
        /// of full screen.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        static int s_Level = 3;

        public static string[] names { get; } = { "Low", "Medium", "High", "Casino" };

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = index;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
