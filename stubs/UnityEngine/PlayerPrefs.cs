// Stand-in for UnityEngine.PlayerPrefs (engine): the saved settings, kept in a text file (GAME_PREFS, else
// PlayerPrefs.txt in the current directory) that is written on each change. One entry a line:
// <i|s> TAB key TAB value, with backslash, tab and line breaks escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Data;

        static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_PREFS");
                return string.IsNullOrEmpty(env) ? "PlayerPrefs.txt" : env;
            }
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (s_Data != null) return s_Data;
                s_Data = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_Data;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), value = Unescape(p[2]);
                    s_Data[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : value;
                }
                return s_Data;
            }
        }

        // Engine.Reset: the next access reads the file again.
        internal static void Forget() { s_Data = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }

        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Data)
            {
                string value = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                b.Append(e.Value is int ? "i" : "s").Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(FilePath, b.ToString());
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            // Each change is written to the file at once; Unity keeps changes in memory until Save
            // is called or the application quits.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        // The value saved under key if it is of that type, else the default.
        static T Get<T>(string key, T defaultValue) { return Data.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static void DeleteKey(string key)
        {
            // DeleteKey and DeleteAll also write the file at once, where Unity waits for Save or
            // quit.
            if (Data.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }
    }
}
