// Stand-in for the maker's shared library ConvenientLib (not served by any registry):
// reads and writes keys of an INI file.
using System;
using System.Collections.Generic;
using System.IO;

namespace ConvenientLib.Common.IniFiles
{
    public class IniFileEx
    {
        public string Path { get; }

        /// <summary>
        /// The file's lines, read once here; Write keeps them and the file in step.
        /// </summary>
        private readonly List<string> lines;

        public IniFileEx(string path)
        {
            Path = path;
            lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// Finds the line of the key inside the section; returns the section's end when the key is
        /// missing, and -1 when the section is missing.
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out bool found)
        {
            found = false;
            int end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (inSection) break;
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) end = i + 1;
                    continue;
                }
                if (!inSection) continue;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                    return i;
                }
                if (line.Length > 0) end = i + 1;
            }
            return end;
        }

        /// <summary>
        /// The key's value, or "" when the section or key is missing.
        /// </summary>
        public string Read(string section, string key)
        {
            int i = Find(lines, section, key, out bool found);
            return found ? lines[i].Substring(lines[i].IndexOf('=') + 1).Trim() : "";
        }

        public void Write(string section, string key, string value)
        {
            int i = Find(lines, section, key, out bool found);
            string line = $"{key}={value}";
            if (found)
                lines[i] = line;
            else if (i >= 0)
                lines.Insert(i, line);
            else
                lines.AddRange(new[] { $"[{section}]", line });
            File.WriteAllLines(Path, lines);
        }
    }
}
