// Stand-in for UnityEngine.Resources and TextAsset: prefabs registered by the host
// (EngineHost.RegisterPrefab), and text files under the build output's Resources/ folder
// (any extension) as TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;

        internal TextAsset(byte[] bytes, string name)
        {
            m_text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
            this.name = name;
        }

        public string text { get { return m_text; } }
        public override string ToString() { return m_text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path)
        {
            Object a;
            if (assets.TryGetValue(path, out a) && a != null) return a;
            return LoadText(path);
        }

        /// <summary>
        /// Only the first asset found at the path is tested against the type, and a registered
        /// prefab comes ahead of a text file, so a text file that shares a prefab's path is never
        /// returned. Unity looks for an asset of the requested type at that path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object a = Load(path);
            return a != null && systemTypeInstance.IsInstanceOfType(a) ? a : null;
        }

        static TextAsset LoadText(string path)
        {
            TextAsset t;
            if (texts.TryGetValue(path, out t)) return t;
            string file = FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), path.Split('/'), 0);
            t = file == null ? null : new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
            if (t != null) texts[path] = t;
            return t;
        }

        // Path parts matched without case, the last one without its extension.
        static string FindFile(string dir, string[] parts, int i)
        {
            if (!Directory.Exists(dir)) return null;
            if (i == parts.Length - 1)
            {
                foreach (string f in Directory.GetFiles(dir))
                    if (!f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase)) return f;
                return null;
            }
            foreach (string d in Directory.GetDirectories(dir))
            {
                if (!string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) continue;
                string r = FindFile(d, parts, i + 1);
                if (r != null) return r;
            }
            return null;
        }

        internal static void Reset()
        {
            assets.Clear();
            texts.Clear();
        }
    }
}
