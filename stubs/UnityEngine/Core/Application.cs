// Stands in for the engine's Application: Quit ends the host's loop (Runner.QuitRequested);
// the data folders are folders beside the running program, created on first use.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string dataPath { get { return Folder(Path.Combine(AppContext.BaseDirectory, "Data")); } }
        public static string persistentDataPath { get { return Folder(Path.Combine(AppContext.BaseDirectory, "PersistentData")); } }
        public static string streamingAssetsPath { get { return Folder(Path.Combine(dataPath, "StreamingAssets")); } }

        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static void Quit()
        {
            Runner.RequestQuit();
        }

        // No browser: the address is only logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
