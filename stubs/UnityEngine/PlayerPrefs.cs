// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// PlayerPrefs kept in a text file so saved data outlives the process. The file is
// $PLAYERPREFS_PATH, or PlayerPrefs.prefs in the working directory. It is read on first access
// and written by Save(). One key a line: type (i or s), tab, key, tab, value; \ tab and line
// breaks escaped with a backslash.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private struct Entry
        {
            public char type;
            public string value;

            public Entry(char type, string value)
            {
                this.type = type;
                this.value = value;
            }
        }

        private static Dictionary<string, Entry> entries;

        private static string FilePath()
        {
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            return string.IsNullOrEmpty(path) ? "PlayerPrefs.prefs" : path;
        }

        private static Dictionary<string, Entry> Data()
        {
            if (entries != null)
            {
                return entries;
            }
            entries = new Dictionary<string, Entry>();
            string path = FilePath();
            if (!File.Exists(path))
            {
                return entries;
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1)
                {
                    continue;
                }
                entries[Unescape(parts[1])] = new Entry(parts[0][0], Unescape(parts[2]));
            }
            return entries;
        }

        // Test hook: forgets the in-memory copy; the next access reads the file again.
        public static void Reload()
        {
            entries = null;
        }

        public static void Save()
        {
            // Changes reach the file only through this call; Unity also writes PlayerPrefs to disk
            // by itself when the application quits, and PlayerLoop.Quit does not do that here.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Entry> pair in Data())
            {
                sb.Append(pair.Value.type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.value)).Append('\n');
            }
            string path = FilePath();
            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(directory);
            string temp = path + ".tmp";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            File.Move(temp, path, true);
        }

        public static void DeleteAll()
        {
            Data().Clear();
        }

        /// <summary>
        /// Only int and string values are stored; Unity's PlayerPrefs also has SetFloat and
        /// GetFloat, HasKey and DeleteKey.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Data()[key] = new Entry('i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            Entry e;
            int result;
            if (Data().TryGetValue(key, out e) && e.type == 'i' && int.TryParse(e.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data()[key] = new Entry('s', value == null ? "" : value);
        }

        public static string GetString(string key, string defaultValue)
        {
            Entry e;
            if (Data().TryGetValue(key, out e) && e.type == 's')
            {
                return e.value;
            }
            return defaultValue;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    char n = s[i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
