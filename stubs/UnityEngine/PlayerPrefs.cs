// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in the text file Player.PrefsPath. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Values are loaded from Player.PrefsPath on first use (again if the path changes) and the
    /// file is rewritten on every change and on Save. One value a line: "i", "f" or "s", a tab,
    /// the key, a tab, the value; backslash, tab and line breaks in keys and values are escaped.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_values;
        private static string s_loadedPath;

        internal static void Forget()
        {
            s_values = null;
            s_loadedPath = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = Player.PrefsPath;
                if (s_values == null || s_loadedPath != path)
                {
                    s_values = Load(path);
                    s_loadedPath = path;
                }
                return s_values;
            }
        }

        private static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                if (parts[0] == "i")
                {
                    int i;
                    if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    {
                        values[key] = i;
                    }
                }
                else if (parts[0] == "f")
                {
                    float f;
                    if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    {
                        values[key] = f;
                    }
                }
                else if (parts[0] == "s")
                {
                    values[key] = text;
                }
            }
            return values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Each change is written to the file at once, whereas Unity keeps changes in memory
            // and writes them on Save or when the application quits.
            Save();
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string kind;
                string text;
                if (kv.Value is int)
                {
                    kind = "i";
                    text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (kv.Value is float)
                {
                    kind = "f";
                    text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    kind = "s";
                    text = (string)kv.Value;
                }
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string path = s_loadedPath;
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is int)
            {
                return (int)v;
            }
            return defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is float)
            {
                return (float)v;
            }
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is string)
            {
                return (string)v;
            }
            return defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }
    }
}
