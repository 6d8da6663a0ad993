using System;
using System.Collections.Generic;
using System.IO;

namespace Work_INI
{
    /// <summary>
    /// Reads an INI file: [Section] headers and Key=Value lines. Keys and sections are matched
    /// without regard to case; lines starting with ';' or '#' are comments.
    /// </summary>
    public class IniFile
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string path)
        {
            string section = "";
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                    values[section + "\n" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>
        /// Returns the value of Key in Section, or Default when the file does not hold it.
        /// </summary>
        public string Read(string Section, string Key, string Default = "")
        {
            return values.TryGetValue(Section + "\n" + Key, out string value) ? value : Default;
        }
    }
}
