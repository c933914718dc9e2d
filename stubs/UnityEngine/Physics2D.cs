// Plain stand-in for the Unity engine's 2D physics (Physics2D, colliders, Rigidbody2D, LayerMask, RaycastHit2D),
// written for this project. Shapes are axis-aligned boxes and circles placed by world position + offset and scale;
// queries are real overlap and swept tests; bodies move kinematically by their velocity each fixed step.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<int, string> layerNames = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" }
        };

        int mask;

        public int value { get { return mask; } }

        public static implicit operator int(LayerMask mask) { return mask.mask; }

        public static implicit operator LayerMask(int intVal) { LayerMask m; m.mask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            foreach (KeyValuePair<int, string> pair in layerNames)
            {
                if (pair.Value == layerName) return pair.Key;
            }
            return -1;
        }

        /// <summary>Host-facing: names a project layer (the project settings' layer table).</summary>
        public static void SetLayerName(int layer, string layerName)
        {
            layerNames[layer] = layerName;
        }
    }

    public struct RaycastHit2D
    {
        Collider2D hitCollider;
        float hitDistance;

        internal RaycastHit2D(Collider2D collider, float distance)
        {
            hitCollider = collider;
            hitDistance = distance;
        }

        public Collider2D collider { get { return hitCollider; } }

        public Transform transform
        {
            get
            {
                if (hitCollider == null) return null;
                Rigidbody2D body = hitCollider.attachedRigidbody;
                return body != null ? body.transform : hitCollider.transform;
            }
        }

        public float distance { get { return hitDistance; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        /// <summary>The Rigidbody2D on this object or the nearest parent, as Unity attaches it.</summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector2 half = HalfExtents();
                float r = Radius();
                return new Bounds(new Vector3((half.x + r) * 2, (half.y + r) * 2, 0));
            }
        }

        internal Vector2 WorldCenter()
        {
            Vector2 scale = WorldScale();
            Vector3 position = transform.position;
            return new Vector2(position.x + offset.x * scale.x, position.y + offset.y * scale.y);
        }

        internal Vector2 WorldScale()
        {
            float x = 1, y = 1;
            for (Transform t = transform; t != null; t = t.parent)
            {
                x *= t.localScale.x;
                y *= t.localScale.y;
            }
            return new Vector2(x, y);
        }

        /// <summary>Half size of the shape's box part in world units (zero for a circle).</summary>
        internal virtual Vector2 HalfExtents() { return Vector2.zero; }

        /// <summary>Corner radius of the shape in world units (zero for a box).</summary>
        internal virtual float Radius() { return 0; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 HalfExtents()
        {
            Vector2 scale = WorldScale();
            return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float Radius()
        {
            Vector2 scale = WorldScale();
            return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
        }
    }

    public static class Physics2D
    {
        // Every layer except "Ignore Raycast" (2), as in Unity.
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction,
            float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2), 0, direction, distance,
                layerMask, float.NegativeInfinity, float.PositiveInfinity).ToArray();
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, Vector2.zero, radius, direction, distance, layerMask,
                float.NegativeInfinity, float.PositiveInfinity).ToArray();
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, Vector2.zero, radius, direction, distance, layerMask,
                float.NegativeInfinity, float.PositiveInfinity);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask,
            float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            List<RaycastHit2D> hits = Cast(origin, Vector2.zero, 0, direction, distance, layerMask, minDepth, maxDepth);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>
        /// Sweeps a rounded box (half extents, corner radius; a box, circle or point) from origin along direction
        /// for distance and returns the colliders it touches, nearest first. A zero direction or distance is an
        /// overlap test at the origin. Colliders already overlapping at the start are hit at distance 0.
        /// </summary>
        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 halfExtents, float radius, Vector2 direction,
            float distance, int layerMask, float minDepth, float maxDepth)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 dir = length > 0 ? direction * (1 / length) : Vector2.zero;
            float maxDistance = length > 0 && distance > 0 ? distance : 0;

            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            List<float> tieBreaks = new List<float>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                float z = collider.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;

                // Minkowski sum of the cast shape and the collider: a rounded box around the collider's centre.
                Vector2 center = collider.WorldCenter();
                Vector2 h = collider.HalfExtents() + halfExtents;
                float r = collider.Radius() + radius;
                float? t = SweepRoundedBox(origin, dir, maxDistance, center, h, r);
                if (t == null) continue;

                hits.Add(new RaycastHit2D(collider, t.Value));
                Vector2 toCenter = center - origin;
                tieBreaks.Add(toCenter.x * toCenter.x + toCenter.y * toCenter.y);
            }

            // Nearest hit first; hits at the same distance (overlaps) by the collider centre's distance to the origin.
            int[] order = new int[hits.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (a, b) =>
            {
                int byDistance = hits[a].distance.CompareTo(hits[b].distance);
                return byDistance != 0 ? byDistance : tieBreaks[a].CompareTo(tieBreaks[b]);
            });
            List<RaycastHit2D> sorted = new List<RaycastHit2D>(hits.Count);
            foreach (int i in order) sorted.Add(hits[i]);
            return sorted;
        }

        /// <summary>
        /// First t in [0, maxDistance] at which the point origin + dir * t lies in the rounded box (centre, half
        /// extents h, corner radius r); null when it never does.
        /// </summary>
        static float? SweepRoundedBox(Vector2 origin, Vector2 dir, float maxDistance, Vector2 center, Vector2 h, float r)
        {
            if (InRoundedBox(origin, center, h, r)) return 0f;
            if (maxDistance <= 0) return null;

            float? best = null;
            // The rounded box is the union of two crossed boxes and four corner circles.
            best = Min(best, SweepBox(origin, dir, maxDistance, center, new Vector2(h.x + r, h.y)));
            best = Min(best, SweepBox(origin, dir, maxDistance, center, new Vector2(h.x, h.y + r)));
            if (r > 0)
            {
                best = Min(best, SweepCircle(origin, dir, maxDistance, new Vector2(center.x - h.x, center.y - h.y), r));
                best = Min(best, SweepCircle(origin, dir, maxDistance, new Vector2(center.x + h.x, center.y - h.y), r));
                best = Min(best, SweepCircle(origin, dir, maxDistance, new Vector2(center.x - h.x, center.y + h.y), r));
                best = Min(best, SweepCircle(origin, dir, maxDistance, new Vector2(center.x + h.x, center.y + h.y), r));
            }
            return best;
        }

        static float? Min(float? a, float? b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return Math.Min(a.Value, b.Value);
        }

        static bool InRoundedBox(Vector2 p, Vector2 center, Vector2 h, float r)
        {
            float dx = Math.Max(Math.Abs(p.x - center.x) - h.x, 0);
            float dy = Math.Max(Math.Abs(p.y - center.y) - h.y, 0);
            return dx * dx + dy * dy <= r * r;
        }

        // Slab test of a ray against an axis-aligned box.
        static float? SweepBox(Vector2 origin, Vector2 dir, float maxDistance, Vector2 center, Vector2 h)
        {
            float tMin = 0, tMax = maxDistance;
            if (!Slab(origin.x, dir.x, center.x - h.x, center.x + h.x, ref tMin, ref tMax)) return null;
            if (!Slab(origin.y, dir.y, center.y - h.y, center.y + h.y, ref tMin, ref tMax)) return null;
            return tMin;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        static float? SweepCircle(Vector2 origin, Vector2 dir, float maxDistance, Vector2 center, float r)
        {
            Vector2 m = origin - center;
            float b = m.x * dir.x + m.y * dir.y;
            float c = m.x * m.x + m.y * m.y - r * r;
            if (c <= 0) return 0f;
            if (b > 0) return null;
            float discriminant = b * b - c;
            if (discriminant < 0) return null;
            float t = -b - (float)Math.Sqrt(discriminant);
            return t <= maxDistance ? t : (float?)null;
        }

        static bool Overlaps(Collider2D a, Collider2D b)
        {
            return InRoundedBox(a.WorldCenter(), b.WorldCenter(), a.HalfExtents() + b.HalfExtents(), a.Radius() + b.Radius());
        }

        // Trigger pairs that overlapped at the last step, keyed by the two colliders (by reference: a destroyed
        // collider equals null, and so every other destroyed one, under Object's equality).
        static readonly Dictionary<(Collider2D, Collider2D), bool> touching =
            new Dictionary<(Collider2D, Collider2D), bool>(new PairComparer());

        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            }

            public int GetHashCode((Collider2D, Collider2D) pair)
            {
                return RuntimeHelpers.GetHashCode(pair.Item1) * 31 + RuntimeHelpers.GetHashCode(pair.Item2);
            }
        }

        /// <summary>
        /// One fixed step: moves every body by its velocity, then sends OnTriggerEnter2D / Stay2D / Exit2D to both
        /// objects of each pair of enabled colliders that overlap, where one is a trigger and one has a body.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 v = body.velocity;
                if (v.x == 0 && v.y == 0) continue;
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
            }

            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (collider.enabled) colliders.Add(collider);
            }

            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> stayed = new List<(Collider2D, Collider2D)>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider2D a = colliders[i];
                Rigidbody2D bodyA = a.attachedRigidbody;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if (bodyA == null && bodyB == null) continue;
                    if (bodyA != null && bodyA == bodyB) continue;
                    if (!Overlaps(a, b)) continue;

                    (Collider2D, Collider2D) pair = Key(a, b);
                    now.Add(pair);
                    if (touching.ContainsKey(pair)) stayed.Add(pair); else entered.Add(pair);
                }
            }

            List<(Collider2D, Collider2D)> exited = new List<(Collider2D, Collider2D)>();
            foreach ((Collider2D, Collider2D) pair in touching.Keys)
            {
                if (!now.Contains(pair)) exited.Add(pair);
            }
            touching.Clear();
            foreach ((Collider2D, Collider2D) pair in now) touching[pair] = true;

            foreach ((Collider2D, Collider2D) pair in entered) Send("OnTriggerEnter2D", pair);
            foreach ((Collider2D, Collider2D) pair in stayed) Send("OnTriggerStay2D", pair);
            foreach ((Collider2D, Collider2D) pair in exited) Send("OnTriggerExit2D", pair);
        }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b)
        {
            return touching.ContainsKey((b, a)) ? (b, a) : (a, b);
        }

        // Each side hears of the other, unless a callback before this one destroyed or deactivated it.
        static void Send(string message, (Collider2D, Collider2D) pair)
        {
            Collider2D a = pair.Item1, b = pair.Item2;
            if (a != null && b != null && a.gameObject.activeInHierarchy) a.gameObject.SendEngineMessage(message, b);
            if (a != null && b != null && b.gameObject.activeInHierarchy) b.gameObject.SendEngineMessage(message, a);
        }
    }
}
