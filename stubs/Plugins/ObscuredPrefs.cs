// Stand-in for the anti-cheat plug-in's ObscuredPrefs: saved preferences by key and type, kept in memory for the run.
// Save writes them (not encrypted) to a file, and the first use in a run reads that file back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private static string filePath = "ObscuredPrefs.prefs";
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static bool loaded;

        // The file Save writes and the first use reads; relative paths are in the working folder.
        // null keeps the values in memory only. Setting it forgets the values in memory, so the
        // next use reads the new file.
        public static string FilePath
        {
            set
            {
                filePath = value;
                values.Clear();
                loaded = false;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static bool GetBool(string key)
        {
            return GetBool(key, false);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Load();
            values.Clear();
        }

        // Writes every value to FilePath, one a line: type letter, key, value, separated by tabs.
        public static void Save()
        {
            Load();
            if (filePath == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                if (pair.Value is int)
                {
                    lines.Add("i\t" + pair.Key + "\t" + ((int)pair.Value).ToString(CultureInfo.InvariantCulture));
                }
                else if (pair.Value is float)
                {
                    lines.Add("f\t" + pair.Key + "\t" + ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
                }
                else if (pair.Value is bool)
                {
                    lines.Add("b\t" + pair.Key + "\t" + ((bool)pair.Value ? "1" : "0"));
                }
            }
            File.WriteAllLines(filePath, lines);
        }

        // The value saved under the key when it is of the type asked for, else the default.
        private static T Get<T>(string key, T defaultValue)
        {
            Load();
            object value;
            values.TryGetValue(key, out value);
            return value is T ? (T)value : defaultValue;
        }

        private static void Set(string key, object value)
        {
            Load();
            values[key] = value;
        }

        private static void Load()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            if (filePath == null || !File.Exists(filePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(filePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                switch (parts[0])
                {
                    case "i":
                        values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                        break;
                    case "b":
                        values[parts[1]] = parts[2] == "1";
                        break;
                }
            }
        }
    }
}
