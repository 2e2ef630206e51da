// Stand-in for the Unity engine (not the engine itself): the host part Unity plays (registry, frame loop, coroutines, Invoke, Destroy, Instantiate).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly object sync = new object();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly ConcurrentDictionary<string, MethodInfo> methodCache = new ConcurrentDictionary<string, MethodInfo>();
        static readonly HashSet<string> printedErrors = new HashSet<string>();
        internal static double now;
        internal static int frameCount;
        static bool inFrame, sceneLoadPending;
        /// <summary>
        /// Each Frame adds this fixed step of 1/30 s, so time follows the frame count exactly:
        /// after 30 frames now is 1.0. In Unity, the time between frames varies.
        /// </summary>
        public const float DeltaTime = 1f / 30f;

        class InvokeEntry { public MonoBehaviour mb; public string name; public double due; public float rate; }

        public static event Action OnReset;
        public static string LoadedScene { get; internal set; }
        /// <summary>Exceptions thrown by callbacks the engine made (Unity logs them and carries on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static List<GameObject> Roots
        {
            get
            {
                var l = new List<GameObject>();
                lock (sync) foreach (var g in objects) if (g.transform.parent == null && !g.isTemplate) l.Add(g);
                return l;
            }
        }

        public static void Reset()
        {
            lock (sync)
            {
                foreach (var g in objects)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                objects.Clear();
                foreach (var c in coroutines) c.done = true;
                coroutines.Clear();
                invokes.Clear();
                pendingDestroy.Clear();
                printedErrors.Clear();
            }
            lock (Exceptions) Exceptions.Clear();
            now = 0; frameCount = 0; sceneLoadPending = false; LoadedScene = null;
            PlayerPrefs.DeleteAll();
            Input.ResetKeys();
            Screen.width = 750; Screen.height = 1334;
            Application.ResetHost();
            GUI.ResetHost();
            GUIUtility.systemCopyBuffer = "";
            lock (AndroidJavaClass.calls) AndroidJavaClass.calls.Clear();
            Debug.unityLogger.logEnabled = true;
            Resources.ClearCache();
            Physics.ResetPairs();
            UnityWebRequest.AbandonAll();
            OnReset?.Invoke();
        }

        /// <summary>
        /// The order in this stub is Start, Update, web requests, coroutines, Invoke, LateUpdate,
        /// OnGUI, Physics.StepTriggers, end-of-frame coroutines, then destroys. Frame itself makes
        /// no FixedUpdate call, which Unity makes.
        /// </summary>
        public static void Frame()
        {
            inFrame = true;
            try
            {
                var mbs = ActiveBehaviours();
                foreach (var mb in mbs)
                {
                    if (mb.started || !Alive(mb)) continue;
                    mb.started = true;
                    var r = Call(mb, "Start") as IEnumerator;
                    if (r != null && Alive(mb)) mb.StartCoroutine(r);
                }
                foreach (var mb in mbs) if (mb.started && Alive(mb)) Call(mb, "Update");
                UnityWebRequest.WaitAll();
                StepCoroutines(false);
                RunInvokes();
                foreach (var mb in mbs) if (mb.started && Alive(mb)) Call(mb, "LateUpdate");
                foreach (var mb in ActiveBehaviours()) if (mb.started && Alive(mb)) Call(mb, "OnGUI");
                Physics.StepTriggers();
                StepCoroutines(true);
                ProcessDestroys();
            }
            finally
            {
                frameCount++;
                now = frameCount * (double)DeltaTime;
                inFrame = false;
            }
        }
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end) Frame();
        }
        public static bool RunUntil(Func<bool> done, float maxSeconds = 30f)
        {
            double end = now + maxSeconds - 1e-6;
            while (!done())
            {
                if (now >= end) return done();
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        // ---- registry ----
        internal static void Register(GameObject g) { lock (sync) objects.Add(g); }
        internal static List<GameObject> AllObjects() { lock (sync) return new List<GameObject>(objects); }
        internal static List<GameObject> SceneObjectsInOrder()
        {
            var l = new List<GameObject>();
            foreach (var r in Roots) AddTree(r.transform, l);
            return l;
        }
        static void AddTree(Transform t, List<GameObject> l) { l.Add(t.gameObject); foreach (var c in t.ChildList()) AddTree(c, l); }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var l = new List<MonoBehaviour>();
            lock (sync)
                foreach (var g in objects)
                    if (g.activeInHierarchy)
                        foreach (var c in g.components)
                            if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) l.Add(mb);
            return l;
        }
        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go != null && mb.go.activeInHierarchy; }

        // ---- callbacks ----
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + paramCount;
            return methodCache.GetOrAdd(key, _ =>
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) return m;
                return null;
            });
        }
        internal static object Call(object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            return CallMethod(target, m, args != null && args.Length == 0 ? null : args);
        }
        internal static object CallMethod(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, target); }
            catch (ArgumentException e) { LogException(e, target); }
            return null;
        }
        /// <summary>
        /// Every exception is stored, up to 1000. It is printed only the first time its type,
        /// message and top stack line occur, whereas Unity logs every one.
        /// </summary>
        internal static void LogException(Exception e, object where)
        {
            lock (Exceptions) { if (Exceptions.Count < 1000) Exceptions.Add(e); }
            string st = e.StackTrace ?? ""; int nl = st.IndexOf('\n');
            string key = e.GetType().Name + e.Message + (nl < 0 ? st : st.Substring(0, nl));
            bool first;
            lock (sync) first = printedErrors.Add(key);
            if (first) Debug.LogException(e);
        }
        internal static void AwakeAndEnable(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.enableCalled && !c.destroyed && c.go.activeInHierarchy) CallEnable(b);
        }
        internal static void CallEnable(Behaviour b)
        {
            if (b.enableCalled) return;
            b.enableCalled = true;
            if (b is MonoBehaviour) Call(b, "OnEnable");
        }
        internal static void CallDisable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            if (b is MonoBehaviour) Call(b, "OnDisable");
        }
        internal static void RefreshActive(GameObject g)
        {
            if (g == null || g.destroyed) return;
            bool act = g.activeInHierarchy;
            if (act == g.wasActive) return;
            g.wasActive = act;
            foreach (var c in g.Components())
            {
                if (c.destroyed) continue;
                if (act) AwakeAndEnable(c);
                else
                {
                    if (c is Behaviour b) CallDisable(b);
                    if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                }
            }
            foreach (var ch in g.transform.ChildList()) RefreshActive(ch.gameObject);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine { owner = mb };
            c.stack.Push(routine);
            lock (sync) coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            lock (sync)
                for (int i = coroutines.Count - 1; i >= 0; i--)
                {
                    var c = coroutines[i];
                    if (c.owner == (object)mb && which(c)) { c.done = true; coroutines.RemoveAt(i); }
                }
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e, c.owner); Finish(c); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator e2 && !(y is CustomYieldInstruction)) { c.stack.Push(e2); continue; }
                c.waitFor = y;
                c.yieldFrame = inFrame ? frameCount : frameCount - 1;
                if (y is WaitForSeconds w) c.resumeAt = now + w.seconds - 1e-6;
                return;
            }
        }
        static void Finish(Coroutine c)
        {
            List<Coroutine> waiters = new List<Coroutine>();
            lock (sync)
            {
                c.done = true;
                coroutines.Remove(c);
                foreach (var o in coroutines) if (o.waitFor == c) waiters.Add(o);
            }
            foreach (var o in waiters) if (!o.done) Advance(o);
        }
        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || frameCount <= c.yieldFrame) return false;
            if (y is WaitForSeconds) return now >= c.resumeAt;
            if (y is Coroutine k) return k.done;
            if (y is AsyncOperation op) return op.isDone;
            if (y is CustomYieldInstruction ci) return !ci.keepWaiting;
            return true;
        }
        static void StepCoroutines(bool endOfFrame)
        {
            List<Coroutine> l;
            lock (sync) l = new List<Coroutine>(coroutines);
            foreach (var c in l)
            {
                if (c.done) continue;
                if (c.owner.destroyed) { lock (sync) { c.done = true; coroutines.Remove(c); } continue; }
                bool ready;
                try { ready = Ready(c, endOfFrame); }
                catch (Exception e) { LogException(e, c.owner); Finish(c); continue; }
                if (ready) Advance(c);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            lock (sync) invokes.Add(new InvokeEntry { mb = mb, name = name, due = now + time - 1e-6, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            lock (sync) invokes.RemoveAll(e => e.mb == mb && e.name == name);
        }
        static void RunInvokes()
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                InvokeEntry next = null;
                lock (sync)
                {
                    invokes.RemoveAll(e => e.mb.destroyed);
                    foreach (var e in invokes) if (e.due <= now && (next == null || e.due < next.due)) next = e;
                    if (next == null) return;
                    if (next.rate < 0) invokes.Remove(next); else next.due += next.rate;
                }
                var m = FindMethod(next.mb.GetType(), next.name, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + next.mb.GetType().Name + "." + next.name + " couldn't be called.");
                else CallMethod(next.mb, m, null);
            }
        }

        // ---- Destroy and scenes ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            lock (sync) pendingDestroy.Add(new KeyValuePair<Object, double>(o, now + t - 1e-6));
        }
        internal static void RequestSceneLoad(string name) { LoadedScene = name; sceneLoadPending = true; }
        static void ProcessDestroys()
        {
            var due = new List<Object>();
            lock (sync)
                for (int i = 0; i < pendingDestroy.Count; i++)
                    if (pendingDestroy[i].Value <= now) { due.Add(pendingDestroy[i].Key); pendingDestroy.RemoveAt(i--); }
            foreach (var o in due) DestroyNow(o);
            if (sceneLoadPending)
            {
                sceneLoadPending = false;
                foreach (var r in Roots) DestroyNow(r);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                var tree = new List<GameObject>();
                AddTree(g.transform, tree);
                foreach (var x in tree)
                    if (x.wasActive)
                        foreach (var c in x.Components()) if (c is Behaviour b && !c.destroyed) CallDisable(b);
                foreach (var x in tree)
                    foreach (var c in x.Components()) if (c is MonoBehaviour mb && mb.awoken && !c.destroyed) Call(mb, "OnDestroy");
                lock (sync)
                {
                    var p = g.transform.parentT;
                    if (p != null) p.children.Remove(g.transform);
                    g.transform.parentT = null;
                    foreach (var x in tree)
                    {
                        x.destroyed = true; x.wasActive = false;
                        foreach (var c in x.components) c.destroyed = true;
                        objects.Remove(x);
                    }
                    coroutines.RemoveAll(c => { if (c.owner.destroyed) { c.done = true; return true; } return false; });
                    invokes.RemoveAll(e => e.mb.destroyed);
                }
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
                if (c is Behaviour b && c.go.activeInHierarchy) CallDisable(b);
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                lock (sync)
                {
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    coroutines.RemoveAll(k => { if (k.owner == (object)c) { k.done = true; return true; } return false; });
                    invokes.RemoveAll(e => e.mb == (object)c);
                }
            }
            else o.destroyed = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool setPose = false, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            Transform rt = root.transform, st = src.transform;
            if (parent == null || worldStays) { rt.localPosition = st.position; rt.localRotation = st.rotation; }
            if (parent != null && worldStays) rt.localScale = st.lossyScale;
            if (parent != null && !Object.IsNull(parent)) rt.SetParent(parent, worldStays);
            if (setPose) { rt.position = pos; rt.rotation = rot; }
            root.isTemplate = false;
            root.SetActiveNoCallbacks(src.activeSelf);
            RefreshActive(root);
            return map[original];
        }
        static GameObject CloneTree(GameObject s, Transform parentClone, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, true);
            g.tag = s.tag; g.layer = s.layer;
            map[s] = g; map[s.transform] = g.transform;
            if (parentClone != null) { Attach(g, parentClone); g.SetActiveNoCallbacks(s.activeSelf); }
            else g.SetActiveNoCallbacks(false);
            foreach (var c in s.Components())
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                lock (sync) g.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in s.transform.ChildList()) CloneTree(ch.gameObject, g.transform, map);
            return g;
        }
        internal static void Attach(GameObject child, Transform parent)
        {
            lock (sync) { child.transform.parentT = parent; parent.children.Add(child.transform); }
            child.isTemplate = false;
        }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) continue;
                    if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (t.Assembly != engine && f.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                    object v;
                    if (TryCloneValue(f.GetValue(src), map, depth, out v)) f.SetValue(dst, v);
                }
        }
        static bool TryCloneValue(object v, Dictionary<Object, Object> map, int depth, out object r)
        {
            r = null;
            if (v == null) return true;
            if (v is Object o) { r = map.TryGetValue(o, out var m) ? m : o; return true; }
            // A UnityEvent field becomes a new empty event of the same type, so its persistent
            // listeners are lost on clone. Unity's Instantiate copies them.
            if (v is UnityEventBase) { r = Activator.CreateInstance(v.GetType(), true); return true; }
            if (v is Delegate) return false;
            Type t = v.GetType();
            if (t.IsValueType || v is string) { r = v; return true; }
            if (t.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCloneValue(a.GetValue(i), map, depth, out var e)) na.SetValue(e, i);
                r = na; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { TryCloneValue(e, map, depth, out var ne); nl.Add(ne); }
                r = nl; return true;
            }
            if (v is IEnumerable || (t.Attributes & TypeAttributes.Serializable) == 0 || depth >= 10) return false;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, n, map, depth + 1);
            r = n; return true;
        }
    }
}
