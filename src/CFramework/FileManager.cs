/*
 * Reads a whole file into memory and throws if it is missing.
 */
using System.IO;

namespace CFramework
{
    public class FileManager
    {
        public static byte[] loadFile(string path)
        {
            return File.ReadAllBytes(path);
        }
    }
}
