// Stand-in for the Unity engine (not the engine itself): axis-aligned box physics for CheckBox and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct LayerMask
    {
        /// <summary>Layer names by index; the host may add its own (e.g. layerNames[8] = "ground").</summary>
        public static readonly string[] layerNames = NewTable();
        static string[] NewTable()
        {
            var t = new string[32];
            t[0] = "Default"; t[1] = "TransparentFX"; t[2] = "Ignore Raycast"; t[4] = "Water"; t[5] = "UI";
            return t;
        }
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(layerNames, layerName); }
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 velocity { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
        public CollisionFlags Move(Vector3 motion)
        {
            // Moves by the whole motion with no collision, sliding or step handling, and always
            // reports CollisionFlags.None. Unity sweeps the capsule against colliders and returns
            // the sides it touched.
            transform.position += motion;
            velocity = motion / Time.deltaTime;
            return CollisionFlags.None;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static bool queriesHitTriggers { get; set; } = true;
        static readonly HashSet<long> pairs = new HashSet<long>();

        static List<Collider> Colliders()
        {
            var l = new List<Collider>();
            foreach (var g in EngineHost.AllObjects())
                if (g.activeInHierarchy)
                    foreach (var c in g.Components())
                        if (c is Collider col && col.enabled && !col.destroyed) l.Add(col);
            return l;
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents) { return CheckBox(center, halfExtents, Quaternion.identity, DefaultRaycastLayers); }
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) { return CheckBox(center, halfExtents, orientation, DefaultRaycastLayers); }
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return OverlapBox(center, halfExtents, orientation, layermask, queryTriggerInteraction).Length > 0;
        }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // Only the world axis-aligned box around the rotated query box is tested against each
            // collider's axis-aligned bounds. So rotated shapes can report overlaps that Unity's
            // exact oriented test would not.
            var box = new Bounds(center, Vector3.zero);
            for (int i = 0; i < 8; i++)
                box.Encapsulate(center + orientation * new Vector3((i & 1) == 0 ? -halfExtents.x : halfExtents.x,
                    (i & 2) == 0 ? -halfExtents.y : halfExtents.y, (i & 4) == 0 ? -halfExtents.z : halfExtents.z));
            bool triggers = queryTriggerInteraction == QueryTriggerInteraction.Collide || (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            var hits = new List<Collider>();
            foreach (var c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger) && c.bounds.Intersects(box)) hits.Add(c);
            return hits.ToArray();
        }

        internal static void ResetPairs() { lock (pairs) pairs.Clear(); }

        /// <summary>
        /// Only OnTriggerEnter is sent, once when a pair starts to overlap, and no Rigidbody is
        /// needed. Unity also sends OnTriggerStay and OnTriggerExit.
        /// </summary>
        internal static void StepTriggers()
        {
            var cols = Colliders();
            var now = new HashSet<long>();
            var enters = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    lock (pairs) if (!pairs.Contains(key)) enters.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            lock (pairs) { pairs.Clear(); pairs.UnionWith(now); }
            foreach (var kv in enters)
            {
                Send(kv.Key, kv.Value);
                Send(kv.Value, kv.Key);
            }
        }
        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }
        static void Send(Collider self, Collider other)
        {
            if (self.destroyed || other.destroyed || self.gameObject == null) return;
            foreach (var c in self.gameObject.Components())
                if (c is MonoBehaviour mb && !mb.destroyed) EngineHost.Call(mb, "OnTriggerEnter", other);
        }
    }
}
