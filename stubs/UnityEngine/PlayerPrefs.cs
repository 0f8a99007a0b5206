// Stand-in for UnityEngine.PlayerPrefs: a real store of ints, floats and strings in a file under
// Application.persistentDataPath. Reading a key with another type gives the default, as Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data == null) Load();
                return data;
            }
        }

        static void Load()
        {
            data = new Dictionary<string, object>();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] f = line.Split('\t');
                // A line that does not split into three fields is skipped, and any type tag other
                // than i or f is read as a string.
                if (f.Length != 3) continue;
                string key = Uri.UnescapeDataString(f[1]);
                if (f[0] == "i") data[key] = int.Parse(f[2], CultureInfo.InvariantCulture);
                else if (f[0] == "f") data[key] = float.Parse(f[2], CultureInfo.InvariantCulture);
                else data[key] = Uri.UnescapeDataString(f[2]);
            }
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            dirty = true;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Data.Remove(key)) dirty = true;
        }

        public static void DeleteAll()
        {
            Data.Clear();
            dirty = true;
            Save();
        }

        /// <summary>
        /// The store is a text file of tab-separated lines (type tag, escaped key, value), unlike
        /// Unity's per-platform storage. An IOException is swallowed and dirty stays set, so the
        /// next Flush tries again.
        /// </summary>
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Data)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture)
                    : Uri.EscapeDataString((string)kv.Value);
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(value).Append('\n');
            }
            try
            {
                File.WriteAllText(FilePath, sb.ToString());
                dirty = false;
            }
            catch (IOException) { }
        }

        // The engine writes changed prefs at the end of each frame.
        internal static void Flush()
        {
            if (dirty) Save();
        }
    }
}
