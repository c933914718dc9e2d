// Plain stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Rect, Bounds, Mathf),
// written for this project.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }

        /// <summary>t is clamped to [0, 1].</summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 d = target - current;
            float dist = (float)Math.Sqrt(d.x * d.x + d.y * d.y);
            if (dist <= maxDistanceDelta || dist == 0) return target;
            return current + d * (maxDistanceDelta / dist);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        /// <summary>
        /// Internal in this stub, so game code cannot read it, while Unity's Vector3.magnitude is
        /// public.
        /// </summary>
        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? new Vector3(x / m, y / m, z / m) : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Degrees; as in Unity, rotates about z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return AngleAxis(euler.y, new Vector3(0, 1, 0)) * AngleAxis(euler.x, new Vector3(1, 0, 0))
                * AngleAxis(euler.z, new Vector3(0, 0, 1));
        }

        /// <summary>
        /// Internal in this stub, while Unity's Quaternion.AngleAxis is public, so game code cannot
        /// call it.
        /// </summary>
        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        /// <summary>
        /// Internal in this stub, while Unity's Quaternion.Inverse is public, so game code cannot
        /// call it.
        /// </summary>
        internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), with u the vector part.
            float tx = 2 * (q.y * v.z - q.z * v.y);
            float ty = 2 * (q.z * v.x - q.x * v.z);
            float tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public struct Bounds
    {
        Vector3 boundsSize;

        /// <summary>
        /// Unity's Bounds has a public constructor taking a center and a size; here only internal
        /// code can build one, and it holds the size alone.
        /// </summary>
        internal Bounds(Vector3 size) { boundsSize = size; }

        public Vector3 size { get { return boundsSize; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

        /// <summary>
        /// Internal in this stub, while Unity's Mathf.Clamp01 is public, so game code cannot call
        /// it.
        /// </summary>
        internal static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }

        /// <summary>t is clamped to [0, 1].</summary>
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }
}
