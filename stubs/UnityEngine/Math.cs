// Stand-in for Unity's value types and maths: Vector2, Vector3, Quaternion, Color, Rect, Ray, Mathf, Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float X, float Y) { x = X; y = Y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override bool Equals(object o) { return o is Vector2 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() * 7; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float X, float Y, float Z = 0) { x = X; y = Y; z = Z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { var m = magnitude; return m == 0 ? zero : this / m; } }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() * 7 ^ z.GetHashCode() * 13; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float X, float Y, float Z, float W) { x = X; y = Y; z = Z; w = W; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        static Quaternion Axis(Vector3 a, float Degrees)
        {
            var h = Degrees * Mathf.Deg2Rad / 2;
            return new Quaternion(a.x * Mathf.Sin(h), a.y * Mathf.Sin(h), a.z * Mathf.Sin(h), (float)Math.Cos(h));
        }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(Vector3 e) { return Axis(new Vector3(0, 1, 0), e.y) * Axis(new Vector3(1, 0, 0), e.x) * Axis(new Vector3(0, 0, 1), e.z); }

        public static float Angle(Quaternion a, Quaternion b)
        {
            var Dot = Math.Min(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1);
            return (float)(Math.Acos(Dot) * 2 / Mathf.Deg2Rad);
        }

        public static Quaternion RotateTowards(Quaternion From, Quaternion To, float MaxDegrees)
        {
            var Angle = Quaternion.Angle(From, To);
            if (Angle == 0) return To;
            var t = Math.Min(1f, MaxDegrees / Angle);
            var Dot = From.x * To.x + From.y * To.y + From.z * To.z + From.w * To.w;
            if (Dot < 0) { To = new Quaternion(-To.x, -To.y, -To.z, -To.w); Dot = -Dot; }
            var Theta = Math.Acos(Math.Min(Dot, 1));
            var Sin = Math.Sin(Theta);
            var a = Sin < 1e-6 ? 1 - t : Math.Sin((1 - t) * Theta) / Sin;
            var b = Sin < 1e-6 ? t : Math.Sin(t * Theta) / Sin;
            return new Quaternion((float)(a * From.x + b * To.x), (float)(a * From.y + b * To.y), (float)(a * From.z + b * To.z), (float)(a * From.w + b * To.w));
        }

        public static Quaternion LookRotation(Vector3 Forward, Vector3 Up)
        {
            var f = Forward.normalized;
            if (f == Vector3.zero) return identity;
            var r = Vector3.Cross(Up, f).normalized;
            var u = Vector3.Cross(f, r);
            float Trace = r.x + u.y + f.z;
            if (Trace > 0)
            {
                var s = (float)Math.Sqrt(Trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                var s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                var s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            var s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float R, float G, float B, float A = 1) { r = R; g = G; b = B; a = A; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() * 3 ^ b.GetHashCode() * 7 ^ a.GetHashCode() * 11; }
        public override string ToString() { return "RGBA(" + r.ToString("0.00") + ", " + g.ToString("0.00") + ", " + b.ToString("0.00") + ", " + a.ToString("0.00") + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float X, float Y, float Width, float Height) { x = X; y = Y; width = Width; height = Height; }
        public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 Origin, Vector3 Direction) { origin = Origin; direction = Direction.normalized; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float f, float Min, float Max) { return f < Min ? Min : f > Max ? Max : f; }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }

    public static class Random
    {
        static System.Random Source = new System.Random();
        public static void InitState(int Seed) { Source = new System.Random(Seed); }
        public static float Range(float Min, float Max) { return Min + (float)Source.NextDouble() * (Max - Min); }
        public static int Range(int Min, int Max) { return Max <= Min ? Min : Source.Next(Min, Max); }
    }
}
