// Stands in for the engine's Debug log. Messages go to standard error so that the host's
// standard output stays readable; unityLogger.logEnabled = false silences Debug.Log.
using System;

namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
                Console.Error.WriteLine(message);
        }

        internal static void LogWarning(object message)
        {
            if (unityLogger.logEnabled)
                Console.Error.WriteLine("Warning: " + message);
        }

        // Errors of the engine stand-in and exceptions thrown by scripts are always shown.
        internal static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
        }
    }
}
