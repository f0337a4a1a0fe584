/*
 * Writes the given lines to a file, replacing anything it held.
 */
using System.Collections.Generic;
using System.IO;

namespace Kimaya.Utils
{
    public static class FileUtil
    {
        public static void WriteDefaultValues(List<string> lines, string path)
        {
            File.WriteAllLines(path, lines);
        }
    }
}
