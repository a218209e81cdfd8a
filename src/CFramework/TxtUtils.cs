using System;
using System.Collections.Generic;
using System.IO;

namespace CFramework
{
    /// <summary>
    /// A tab-separated file: a header line, then one line a key, the key in the first column.
    /// </summary>
    public class TxtUtils : Singleton<TxtUtils>
    {
        private TxtUtils()
        {
        }

        /// <summary>
        /// The columns of the key's line, or null.
        /// </summary>
        public string[] readFileByLine(string path, string key)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            string[] lines = File.ReadAllLines(path);
            int index = findLine(lines, key);
            return index < 0 ? null : lines[index].Split('\t');
        }

        /// <summary>
        /// Replaces or appends the key's line; a new file starts with the header.
        /// </summary>
        public void writeLine(string path, string key, string line, string header)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string> { header };
            int index = findLine(lines.ToArray(), key);
            if (index < 0)
            {
                lines.Add(line);
            }
            else
            {
                lines[index] = line;
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// Sets the column named by the header in the key's line.
        /// </summary>
        public void writeUnit(string path, string key, string column, string value)
        {
            if (!File.Exists(path))
            {
                return;
            }
            string[] lines = File.ReadAllLines(path);
            int index = findLine(lines, key);
            int unit = Array.IndexOf(lines[0].Split('\t'), column);
            if (index < 0 || unit < 0)
            {
                return;
            }
            string[] units = lines[index].Split('\t');
            units[unit] = value;
            lines[index] = string.Join("\t", units);
            File.WriteAllLines(path, lines);
        }

        int findLine(string[] lines, string key)
        {
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Split('\t')[0] == key)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
