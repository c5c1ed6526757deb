// Stand-in for UnityEngine.PlayerPrefs (engine): the saved settings, kept in a text file (GAME_PREFS, else
// PlayerPrefs.txt in the current directory) that is written on each change. One entry a line:
// <i|f|s> TAB key TAB value, with backslash, tab and line breaks escaped.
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
                    if (p[0] == "i") s_Data[key] = int.Parse(value, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") s_Data[key] = float.Parse(value, CultureInfo.InvariantCulture);
                    else s_Data[key] = value;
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
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string value = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                b.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(FilePath, b.ToString());
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Data.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }
    }
}
