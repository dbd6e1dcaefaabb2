using System;
using System.Collections.Generic;
using System.IO;

namespace MLModule
{
    /// <summary>
    /// An INI file: "[section]" lines, then "key=value" lines. Sections and keys match without
    /// regard to case, and blanks around keys and values are dropped, as the Windows profile
    /// functions do. The path is used as given (a bare name is taken from the working folder).
    /// </summary>
    public class Class_INI
    {
        private string path;

        public Class_INI(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>Sets the key, adding it (and its section) at the end of the section (file) when missing.</summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            string line = Key + "=" + Value;

            int start = FindSection(lines, Section);
            if (start < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(line);
            }
            else
            {
                int end = SectionEnd(lines, start);
                int found = FindKey(lines, start, end, Key);
                if (found > -1)
                {
                    lines[found] = line;
                }
                else
                {
                    // After the section's last non-blank line, so blank lines between sections stay.
                    int last = end - 1;
                    while (last > start && lines[last].Trim() == "")
                        last--;
                    lines.Insert(last + 1, line);
                }
            }

            File.WriteAllLines(path, lines);
        }

        /// <summary>The key's value, or Default when the file, the section or the key is missing.</summary>
        public string IniReadValue(string Section, string Key, string Default)
        {
            if (!File.Exists(path))
                return Default;

            List<string> lines = new List<string>(File.ReadAllLines(path));
            int start = FindSection(lines, Section);
            if (start < 0)
                return Default;

            int found = FindKey(lines, start, SectionEnd(lines, start), Key);
            if (found < 0)
                return Default;

            string line = lines[found];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        private static bool IsSection(string line)
        {
            string text = line.Trim();
            return text.StartsWith("[") && text.EndsWith("]");
        }

        /// <summary>The line of "[Section]", or -1.</summary>
        private static int FindSection(List<string> lines, string Section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i]))
                {
                    string text = lines[i].Trim();
                    if (string.Equals(text.Substring(1, text.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }
            return -1;
        }

        /// <summary>The line after the section's last line.</summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            int end = start + 1;
            while (end < lines.Count && !IsSection(lines[end]))
                end++;
            return end;
        }

        /// <summary>The line of "Key=..." between the section line and end, or -1.</summary>
        private static int FindKey(List<string> lines, int start, int end, string Key)
        {
            for (int i = start + 1; i < end; i++)
            {
                int equals = lines[i].IndexOf('=');
                if (equals > -1 && string.Equals(lines[i].Substring(0, equals).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
