// Stand-in for the Unity engine: Resources.Load (text files from the Resources folder beside the
// program, placeholder sprites and audio clips, prefabs registered by the host), TextAsset, Sprite, AudioClip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        /// <summary>The registered prefab, else a TextAsset if such a file exists, else null.</summary>
        public static Object Load(string path)
        {
            GameObject prefab = Host.LoadPrefab(path);
            if (!ReferenceEquals(prefab, null)) return prefab;
            return LoadText(path);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null || systemTypeInstance == typeof(Object)) return Load(path);
            if (systemTypeInstance == typeof(GameObject)) return Host.LoadPrefab(path);
            if (systemTypeInstance == typeof(TextAsset)) return LoadText(path);
            // Sprites and audio clips are made up for any path, even when no such file exists, and
            // cached by type and path, whereas Unity returns null when no asset is found.
            if (systemTypeInstance == typeof(Sprite) || systemTypeInstance == typeof(AudioClip)) return Placeholder(path, systemTypeInstance);
            Object o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static string Name(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

        static Object Placeholder(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object o;
            if (!cache.TryGetValue(key, out o))
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = Name(path);
                cache[key] = o;
            }
            return o;
        }

        static TextAsset LoadText(string path)
        {
            string key = "TextAsset:" + path;
            Object o;
            if (cache.TryGetValue(key, out o)) return (TextAsset)o;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
            {
                // Any extension except .meta is taken as text and the first match wins, whereas
                // Unity makes TextAssets only from its own text-asset file types.
                if (Path.GetFileNameWithoutExtension(f) != file || f.EndsWith(".meta")) continue;
                var t = new TextAsset(File.ReadAllText(f)) { name = file };
                cache[key] = t;
                return t;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        internal TextAsset() : this("") { }
        internal TextAsset(string text) { content = text ?? ""; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    /// <summary>Art is missing: a sprite is only a named placeholder.</summary>
    public class Sprite : Object { }

    /// <summary>Sound is missing: a clip is only a named placeholder.</summary>
    public class AudioClip : Object { }
}
