// Stand-in for the Unity engine (not the engine itself): Resources (placeholders and JSON prefab files) and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Without a type this loads a GameObject prefab, while Unity's untyped Load returns an
        /// asset of any type found at the path.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = type.FullName + "|" + path;
            lock (cache)
            {
                Object o;
                if (cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
                o = Create(path, type);
                if (o != null) cache[key] = o;
                return o;
            }
        }
        internal static void ClearCache() { lock (cache) cache.Clear(); }

        static string FilePath(string path, string ext) { return Path.Combine(AppContext.BaseDirectory, "Resources", path + ext); }

        static Object Create(string path, Type type)
        {
            // Textures, sprites, clips, materials and fonts come back as named placeholders
            // without any file being read. Unity returns null for a path that has no asset.
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = path };
            if (type == typeof(Sprite))
            {
                var s = Sprite.Create(new Texture2D(2, 2) { name = path }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
                s.name = path; return s;
            }
            if (type == typeof(AudioClip)) return AudioClip.Create(path, 0, 1, 44100, false);
            if (type == typeof(Material)) return new Material((Shader)null) { name = path };
            if (type == typeof(Font)) return new Font(path);
            if (type == typeof(TextAsset))
            {
                foreach (var ext in new[] { ".txt", ".json", ".xml", ".bytes", ".csv" })
                    if (File.Exists(FilePath(path, ext))) return new TextAsset(File.ReadAllBytes(FilePath(path, ext))) { name = Path.GetFileName(path) };
                return null;
            }
            if (type == typeof(GameObject) || type == typeof(Object)) return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return LoadPrefab(path).GetComponent(type);
            return null;
        }

        static GameObject LoadPrefab(string path)
        {
            string file = FilePath(path, ".json");
            string last = path.Substring(path.LastIndexOf('/') + 1);
            // A missing prefab file gives a new, empty, active object named after the last path
            // segment, instead of the null that Unity returns.
            if (!File.Exists(file)) { var blank = new GameObject(last, true); blank.SetActiveNoCallbacks(true); return blank; }
            JObject j = JObject.Parse(File.ReadAllText(file));
            var pending = new List<KeyValuePair<object, JObject>>();
            GameObject root = Build(j, null, pending, last);
            foreach (var kv in pending)
                foreach (var p in kv.Value.Properties())
                {
                    try { SetMember(kv.Key, p.Name, p.Value, root); }
                    catch (Exception e) { throw new InvalidDataException("prefab " + path + ": " + kv.Key.GetType().Name + "." + p.Name + ": " + e.Message, e); }
                }
            return root;
        }

        static GameObject Build(JObject j, Transform parent, List<KeyValuePair<object, JObject>> pending, string fallbackName)
        {
            var g = new GameObject((string)j["name"] ?? fallbackName, true);
            if (parent != null) EngineHost.Attach(g, parent);
            g.SetActiveNoCallbacks(j["active"] == null || (bool)j["active"]);
            if (j["tag"] != null) g.tag = (string)j["tag"];
            if (j["layer"] != null) g.layer = j["layer"].Type == JTokenType.String ? LayerMask.NameToLayer((string)j["layer"]) : (int)j["layer"];
            if (j["components"] is JObject comps)
                foreach (var p in comps.Properties())
                {
                    Type t = FindType(p.Name);
                    Component c = g.GetComponent(t) ?? g.AddComponent(t);
                    if (p.Value is JObject fields) pending.Add(new KeyValuePair<object, JObject>(c, fields));
                }
            if (j["children"] is JArray kids)
                foreach (JObject k in kids) Build(k, g.transform, pending, "GameObject");
            return g;
        }

        internal static Type FindType(string name)
        {
            lock (types)
            {
                Type t;
                if (types.TryGetValue(name, out t)) return t;
                t = Scan(name);
                if (t == null)
                {
                    foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                        try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
                    t = Scan(name);
                }
                if (t == null) throw new InvalidDataException("prefab component type not found: " + name);
                types[name] = t;
                return t;
            }
        }
        static Type Scan(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
                foreach (var t in ts)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static void SetMember(object target, string key, JToken tok, GameObject root)
        {
            const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(key, bf);
                if (f != null) { f.SetValue(target, Convert(tok, f.FieldType, root)); return; }
                var p = t.GetProperty(key, bf);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(tok, p.PropertyType, root)); return; }
            }
            throw new MissingMemberException("no such field or property");
        }

        static Transform FindPath(GameObject root, string path)
        {
            Transform t = string.IsNullOrEmpty(path) ? root.transform : root.transform.Find(path);
            if (t == null) throw new InvalidDataException("no object at path '" + path + "'");
            return t;
        }
        static float F(JToken a, int i) { return i < ((JArray)a).Count ? (float)a[i] : 0f; }

        static object Convert(JToken tok, Type t, GameObject root)
        {
            if (tok.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(GameObject)) return FindPath(root, (string)tok).gameObject;
            if (typeof(Component).IsAssignableFrom(t))
            {
                var c = FindPath(root, (string)tok).gameObject.GetComponent(t);
                if (c == null) throw new InvalidDataException("no " + t.Name + " at path '" + (string)tok + "'");
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t)) return Load((string)tok, t);
            if (t == typeof(Vector2)) return new Vector2(F(tok, 0), F(tok, 1));
            if (t == typeof(Vector3)) return new Vector3(F(tok, 0), F(tok, 1), F(tok, 2));
            if (t == typeof(Vector4)) return new Vector4(F(tok, 0), F(tok, 1), F(tok, 2), F(tok, 3));
            if (t == typeof(Rect)) return new Rect(F(tok, 0), F(tok, 1), F(tok, 2), F(tok, 3));
            if (t == typeof(Quaternion))
                return ((JArray)tok).Count == 4 ? new Quaternion(F(tok, 0), F(tok, 1), F(tok, 2), F(tok, 3)) : Quaternion.Euler(F(tok, 0), F(tok, 1), F(tok, 2));
            if (t == typeof(Color))
            {
                Color c;
                if (tok.Type == JTokenType.String) { ColorUtility.TryParseHtmlString((string)tok, out c); return c; }
                return new Color(F(tok, 0), F(tok, 1), F(tok, 2), ((JArray)tok).Count > 3 ? F(tok, 3) : 1f);
            }
            if (t == typeof(LayerMask))
            {
                if (tok.Type == JTokenType.Integer) return (LayerMask)(int)tok;
                if (tok.Type == JTokenType.String) return (LayerMask)LayerMask.GetMask((string)tok);
                return (LayerMask)LayerMask.GetMask(tok.ToObject<string[]>());
            }
            if (t.IsEnum) return tok.Type == JTokenType.String ? Enum.Parse(t, (string)tok, true) : Enum.ToObject(t, (int)tok);
            if (t.IsArray)
            {
                var ja = (JArray)tok; var a = Array.CreateInstance(t.GetElementType(), ja.Count);
                for (int i = 0; i < ja.Count; i++) a.SetValue(Convert(ja[i], t.GetElementType(), root), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (JArray)tok) l.Add(Convert(e, t.GetGenericArguments()[0], root));
                return l;
            }
            return tok.ToObject(t);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.RequestSceneLoad(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // Additive loads are dropped here, unlike Unity, which adds the scene to those already
            // loaded.
            if (mode == LoadSceneMode.Single) EngineHost.RequestSceneLoad(sceneName);
        }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestSceneLoad(sceneBuildIndex.ToString()); }
    }
}
