// Stand-in for UnityEngine.Resources and TextAsset (engine): assets read from Engine.ResourcesRoot.
//   <path>.txt/.csv/.xml/.json/.bytes  a TextAsset.
//   <path>.prefab                      a prefab: a GameObject outside the scene, made from the file's lines
//                                      (blank lines and lines starting with # are skipped):
//     ClassName            a component of the root (full name, or a name in the global namespace or in
//                          UnityEngine)
//     tag X                the root's tag
//     field = value, field: A B, child Name: A B, Name.line ...
//                          a field line (any line with "=" or ":"): values, links and children (Inspector.cs)
//     inactive Name        that child is saved inactive
//     event clip Function  the root's Animation sends Function when that clip ends (Animation.cs)
//   The fields that no line sets are filled as the inspector would have (Inspector.cs).
// Asking for a component type gives that component of the prefab's root. A missing art asset (any other engine
// type: texture, material, clip...) is a blank placeholder of the asked type; a missing text, prefab or
// component is null, with a warning. A loaded asset is kept until UnloadAsset / UnloadUnusedAssets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text
        {
            get
            {
                int bom = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, bom, m_Bytes.Length - bom);
            }
        }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".csv", ".xml", ".json", ".bytes" };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            bool any = type == typeof(Object);
            bool prefabType = any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            bool textType = any || type == typeof(TextAsset);
            if (prefabType)
            {
                GameObject prefab = (GameObject)Loaded("prefab:" + path, () => ReadPrefab(path));
                if (prefab != null) return type == typeof(GameObject) || any ? prefab : prefab.GetComponent(type);
            }
            if (textType)
            {
                Object text = Loaded("text:" + path, () => ReadText(path));
                if (text != null) return text;
            }
            if (prefabType || textType)
            {
                Debug.LogWarning("Resources.Load: no " + type.Name + " at " + path);
                return null;
            }
            return Loaded(type.FullName + ":" + path, () =>
            {
                Object placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = Path.GetFileName(path);
                return placeholder;
            });
        }

        static Object Loaded(string key, Func<Object> read)
        {
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset) && asset != null) return asset;
            asset = read();
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        static Object ReadText(string path)
        {
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(Engine.ResourcesRoot, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        static Object ReadPrefab(string path)
        {
            string file = Path.Combine(Engine.ResourcesRoot, path + ".prefab");
            if (!File.Exists(file)) return null;
            Engine.s_MakingAsset++;
            try
            {
                GameObject go = new GameObject(Path.GetFileName(path));
                List<string> settings = new List<string>(), inactive = new List<string>(), events = new List<string>();
                foreach (string line in File.ReadAllLines(file))
                {
                    string name = line.Trim();
                    if (name.Length == 0 || name.StartsWith("#")) continue;
                    if (name.StartsWith("tag ")) { go.tag = name.Substring(4).Trim(); continue; }
                    if (name.StartsWith("inactive ")) { inactive.Add(name.Substring(9).Trim()); continue; }
                    if (name.StartsWith("event ")) { events.Add(name.Substring(6).Trim()); continue; }
                    if (name.Contains(":") || name.Contains("=")) { settings.Add(name); continue; }
                    Type t = Engine.FindType(name);
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogError("Prefab " + path + ": no component class " + name);
                    else go.AddComponent(t);
                }
                foreach (string setting in settings) Engine.SetPrefabField(go, setting);
                Engine.FillInspectorFields(go, 0);
                foreach (string child in inactive) go.transform.Find(child).gameObject.SetActive(false);
                foreach (string clipEvent in events) go.GetComponent<Animation>().AddEndEvent(clipEvent);
                return go;
            }
            finally { Engine.s_MakingAsset--; }
        }

        /// <summary>Forgets the asset: the next Load reads it again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> e in new List<KeyValuePair<string, Object>>(s_Loaded))
                if (e.Value == (object)assetToUnload) s_Loaded.Remove(e.Key);
        }

        /// <summary>Forgets every loaded asset (live clones are not touched).</summary>
        public static void UnloadUnusedAssets() { s_Loaded.Clear(); }
    }
}
