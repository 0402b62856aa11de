/*
 * Reads and writes whole text files as UTF-8; a missing file reads as an empty string, and writes
 * omit the byte order mark.
 */
using System.IO;
using System.Text;

namespace EvreTix.Common
{
    public static class FileSystemObject
    {
        public static string ReadFile(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : "";
        }

        public static void WriteFile(string path, string content)
        {
            File.WriteAllText(path, content, new UTF8Encoding(false));
        }
    }
}
