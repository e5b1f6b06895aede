using System;
using System.Diagnostics;

namespace Kimaya.Utils
{
    public static class PrintUtil
    {
        /// <summary>
        /// Runs the command line through the system's command shell and waits until it ends.
        /// </summary>
        public static void ExecuteCommandSync(string command)
        {
            ProcessStartInfo info = OperatingSystem.IsWindows()
                ? new ProcessStartInfo("cmd.exe", "/c " + command)
                : new ProcessStartInfo("/bin/sh", new[] { "-c", command });
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
        }
    }
}
