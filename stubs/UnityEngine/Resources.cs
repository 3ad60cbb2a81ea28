// Stand-in for Unity's UnityEngine.Resources: registered prefab assets and files under the output's Resources folders (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Resources
    {
        static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        static Dictionary<string, string> _files;

        /// <summary>
        /// Unity has no such call; it registers a prefab asset under path, named after the text
        /// after the last slash, for Load and LoadAll.
        /// </summary>
        public static GameObject CreatePrefab(string path)
        {
            GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
            g._isAsset = true;
            _assets[path] = g;
            return g;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll<Object>(path);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = path.Length == 0 ? "" : path.TrimEnd('/') + "/";
            List<T> list = new List<T>();
            foreach (KeyValuePair<string, Object> kv in _assets)
            {
                if (kv.Key.StartsWith(prefix, StringComparison.Ordinal) && kv.Value is T t)
                    list.Add(t);
            }
            foreach (KeyValuePair<string, string> kv in Files())
            {
                if (kv.Key.StartsWith(prefix, StringComparison.Ordinal) && !_assets.ContainsKey(kv.Key) && FromFile(kv.Key, kv.Value, typeof(T)) is T t)
                    list.Add(t);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Unloads nothing and hands back an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            return op;
        }

        static Object Load(string path, Type type)
        {
            if (_assets.TryGetValue(path, out Object a))
                return type.IsInstanceOfType(a) ? a : null;
            return Files().TryGetValue(path, out string file) ? FromFile(path, file, type) : null;
        }

        static Object FromFile(string path, string file, Type type)
        {
            if (type == typeof(Object))
                type = file.EndsWith(".png") || file.EndsWith(".jpg") ? typeof(Sprite) : typeof(TextAsset);
            if (type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return null;
            string key = path + "|" + type.FullName;
            if (!_loaded.TryGetValue(key, out Object o))
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = Path.GetFileNameWithoutExtension(file);
                if (o is TextAsset text)
                    text._text = File.ReadAllText(file);
                _loaded[key] = o;
            }
            return o;
        }

        static Dictionary<string, string> Files()
        {
            // Scans every folder under the program's base directory once and caches the result;
            // files added later are not seen.
            if (_files != null)
                return _files;
            _files = new Dictionary<string, string>();
            string baseDir = AppContext.BaseDirectory;
            string[] all = Directory.GetFiles(baseDir, "*", SearchOption.AllDirectories);
            Array.Sort(all, StringComparer.Ordinal);
            foreach (string file in all)
            {
                string rel = "/" + Path.GetRelativePath(baseDir, file).Replace('\\', '/');
                int i = rel.LastIndexOf("/Resources/", StringComparison.Ordinal);
                if (i < 0 || rel.EndsWith(".meta"))
                    continue;
                rel = rel.Substring(i + 11);
                int dot = rel.LastIndexOf('.');
                string key = dot > rel.LastIndexOf('/') ? rel.Substring(0, dot) : rel;
                if (!_files.ContainsKey(key))
                    _files[key] = file;
            }
            return _files;
        }

        internal static void Clear()
        {
            foreach (Object o in _loaded.Values)
                o._destroyed = true;
            _loaded.Clear();
            _assets.Clear();
        }
    }
}
