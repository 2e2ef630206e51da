// Stand-in for the Unity engine (not the engine itself): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] readonly RectTransform tr;
        [NonSerialized] bool selfActive = true;
        [NonSerialized] internal bool isTemplate;      // a root not in the scene (prefab loaded by Resources, clone under construction)
        [NonSerialized] internal bool wasActive;       // last activeInHierarchy the callbacks saw
        /// <summary>
        /// Any string is accepted here, while setting Unity's tag to a name not defined in the tag
        /// manager throws a UnityException.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            isTemplate = template;
            // Every object gets a RectTransform here, so GetComponent<RectTransform>() succeeds on
            // any object; in Unity a new GameObject has a plain Transform, and a RectTransform
            // appears only where UI needs one.
            tr = new RectTransform();
            tr.go = this;
            tr.awoken = true;
            components.Add(tr);
            EngineHost.Register(this);
            wasActive = activeInHierarchy;
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                GameObject g = this;
                while (true)
                {
                    if (!g.selfActive || g.destroyed) return false;
                    Transform p = g.tr.parentT;
                    if (p == null) return !g.isTemplate;
                    g = p.go;
                }
            }
        }
        internal bool ActiveChain()   // activeInHierarchy, but a prefab template counts as active (lookups on loaded prefabs work)
        {
            for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive || t.go.destroyed) return false;
            return true;
        }
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            EngineHost.RefreshActive(this);
        }
        internal void SetActiveNoCallbacks(bool value) { selfActive = value; }

        internal List<Component> Components() { lock (EngineHost.sync) return new List<Component>(components); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            lock (EngineHost.sync) components.Add(c);
            if (activeInHierarchy && wasActive) EngineHost.AwakeAndEnable(c);
            return c;
        }

        public T GetComponent<T>()
        {
            lock (EngineHost.sync) foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            lock (EngineHost.sync) foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            lock (EngineHost.sync) foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            lock (EngineHost.sync) foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t);
            return l.ToArray();
        }
        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            lock (EngineHost.sync) foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> l)
        {
            if (!inactive && !g.ActiveChain()) return;
            l.AddRange(g.GetComponents<T>());
            foreach (Transform c in g.tr.ChildList()) Collect(c.go, inactive, l);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var g in EngineHost.SceneObjectsInOrder())
            {
                if (!g.activeInHierarchy) continue;
                Transform t = g.tr; bool ok = true;
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if (t == null || t.go.name != parts[i]) { ok = false; break; }
                    t = t.parent;
                }
                if (ok && (!rooted || t == null)) return g;
            }
            return null;
        }
    }
}
