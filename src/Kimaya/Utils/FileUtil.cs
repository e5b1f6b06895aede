using System.Collections.Generic;
using System.IO;

namespace Kimaya.Utils
{
    public static class FileUtil
    {
        /// <summary>
        /// Writes the lines to the file at path, one a line, replacing what it held.
        /// </summary>
        public static void WriteDefaultValues(List<string> lines, string path)
        {
            File.WriteAllLines(path, lines);
        }
    }
}
