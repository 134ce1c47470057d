// Stand-in for Unity's physics (engine not rebuilt): 3D raycasts against BoxColliders, 2D trigger overlaps moved by Rigidbody2D velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Raycasts here see only BoxColliders, and 2D triggers are found only when the host calls
    /// Step, with bodies moved by velocity alone; Unity's physics covers every collider and runs on
    /// its own.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// There is no center offset here, so the box sits on the transform's position; Unity's
    /// BoxCollider has one.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    /// <summary>
    /// Only collider is set; Unity also fills point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);

        // Nearest enabled BoxCollider of an active object on a layer in the mask, as an axis-aligned box.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            float best = float.PositiveInfinity;
            foreach (Component c in Engine.Components)
            {
                if (!(c is BoxCollider box) || !box.enabled || !box.m_OnEnabled || box.m_Destroyed) continue;
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 s = Vector3.Scale(box.size, box.transform.lossyScale);
                Vector3 center = box.transform.position;
                Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
                if (Slab(ray, center - half, center + half, out float d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hit = new RaycastHit { collider = box };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(Ray r, Vector3 min, Vector3 max, out float dist)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            dist = 0f;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0f) return false;
            // A ray starting inside a box hits at distance 0 here; Unity's Raycast ignores
            // colliders the ray starts inside.
            dist = Math.Max(tmin, 0f);
            return true;
        }
    }

    /// <summary>
    /// No gravity or mass here; Unity pulls dynamic bodies down by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Step never reads this, so overlapping solid colliders also get trigger messages; in
        /// Unity, a pair with no trigger gets collision messages instead.
        /// </summary>
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal Vector2 m_Center, m_Half;   // world shape for this step
        internal float m_Radius = -1f;       // >= 0: a circle
        internal virtual void UpdateShape() { }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override void UpdateShape()
        {
            m_Center = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            m_Radius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override void UpdateShape()
        {
            m_Center = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            m_Half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f;
            m_Radius = -1f;
        }
    }

    // The fixed step: move bodies, then send trigger enter/exit for pairs that start or stop overlapping.
    // A pair that ends because a side was disabled, deactivated or destroyed gets no exit.
    internal static class Physics2D
    {
        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) => ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            public int GetHashCode((Collider2D, Collider2D) p) => p.Item1.m_Id * 486187739 + p.Item2.m_Id;
        }
        static readonly PairComparer s_Comparer = new PairComparer();
        static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>(s_Comparer);

        internal static void Reset() => s_Touching.Clear();

        internal static void Step(float dt)
        {
            foreach (Component c in Engine.Components.ToArray())
                if (c is Rigidbody2D rb && rb.m_OnEnabled && !rb.m_Destroyed && rb.velocity != Vector2.zero)
                    rb.transform.position += (Vector3)(rb.velocity * dt);

            var cols = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (Component c in Engine.Components)
                if (c is Collider2D col && col.m_OnEnabled && !col.m_Destroyed)
                {
                    col.UpdateShape();
                    cols.Add(col);
                    bodies.Add(col.attachedRigidbody);
                }

            var now = new HashSet<(Collider2D, Collider2D)>(s_Comparer);
            var enters = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if ((object)ra == null && (object)rb == null || ReferenceEquals(ra, rb)) continue;
                    if (!Overlap(cols[i], cols[j])) continue;
                    var key = Key(cols[i], cols[j]);
                    now.Add(key);
                    if (!s_Touching.Contains(key)) enters.Add(key);
                }
            var exits = new List<(Collider2D, Collider2D)>();
            foreach (var key in s_Touching)
                if (!now.Contains(key) && Live(key.Item1) && Live(key.Item2)) exits.Add(key);
            s_Touching = now;
            foreach (var (a, b) in enters) Send(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in exits) Send(a, b, "OnTriggerExit2D");
        }

        static bool Live(Collider2D c) => c.m_OnEnabled && !c.m_Destroyed;

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.m_Id < b.m_Id ? (a, b) : (b, a);

        static void Send(Collider2D a, Collider2D b, string message)
        {
            if (!Live(a) || !Live(b)) return;
            Notify(a, b, message);
            if (!Live(a) || !Live(b)) return;
            Notify(b, a, message);
        }

        static void Notify(Collider2D self, Collider2D other, string message)
        {
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject)
                rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a.m_Radius >= 0f && b.m_Radius >= 0f)
            {
                float r = a.m_Radius + b.m_Radius;
                return (a.m_Center - b.m_Center).sqrMagnitude < r * r;
            }
            if (a.m_Radius < 0f && b.m_Radius < 0f)
                return Math.Abs(a.m_Center.x - b.m_Center.x) < a.m_Half.x + b.m_Half.x
                    && Math.Abs(a.m_Center.y - b.m_Center.y) < a.m_Half.y + b.m_Half.y;
            Collider2D circle = a.m_Radius >= 0f ? a : b, box = a.m_Radius >= 0f ? b : a;
            Vector2 d = circle.m_Center - box.m_Center;
            Vector2 nearest = new Vector2(Mathf.Clamp(d.x, -box.m_Half.x, box.m_Half.x), Mathf.Clamp(d.y, -box.m_Half.y, box.m_Half.y));
            return (d - nearest).sqrMagnitude < circle.m_Radius * circle.m_Radius;
        }
    }
}
