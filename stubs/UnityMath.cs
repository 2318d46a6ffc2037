// Stand-in for the Unity engine: vectors, matrices, colours and the random numbers the scripts use.
// The maths is real; Matrix4x4 is indexed column-major (index = row + 4 * column).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public static Vector2 zero { get { return new Vector2(); } }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float sqrMagnitude { get { return Dot(this, this); } }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(sqrMagnitude);
            // Unity sets a vector shorter than 1e-5 to zero; this stub normalizes any length above
            // zero.
            if (length > 0) this = this * (1 / length);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static float Dot(Vector4 a, Vector4 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Vector4 operator *(Vector4 a, float f) { return new Vector4(a.x * f, a.y * f, a.z * f, a.w * f); }
    }

    public struct Matrix4x4
    {
        System.Numerics.Matrix4x4 m; // m[row, column]

        public static Matrix4x4 identity { get { return new Matrix4x4 { m = System.Numerics.Matrix4x4.Identity }; } }

        public float this[int index]
        {
            get { return m[index % 4, index / 4]; }
            set { m[index % 4, index / 4] = value; }
        }

        public Matrix4x4 inverse
        {
            get
            {
                Matrix4x4 result = new Matrix4x4();
                System.Numerics.Matrix4x4.Invert(m, out result.m);
                return result;
            }
        }

        float Row(int row, Vector4 v)
        {
            return m[row, 0] * v.x + m[row, 1] * v.y + m[row, 2] * v.z + m[row, 3] * v.w;
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            return new Vector4(a.Row(0, v), a.Row(1, v), a.Row(2, v), a.Row(3, v));
        }

        public Vector3 MultiplyPoint(Vector3 point)
        {
            Vector4 v = this * new Vector4(point.x, point.y, point.z, 1);
            return new Vector3(v.x / v.w, v.y / v.w, v.z / v.w);
        }

        public Vector3 MultiplyVector(Vector3 vector)
        {
            Vector4 v = this * vector;
            return new Vector3(v.x, v.y, v.z);
        }

        public override string ToString()
        {
            string rows = "";
            for (int row = 0; row < 4; row++)
                rows += "[" + m[row, 0].ToString("0.00") + " " + m[row, 1].ToString("0.00") + " " + m[row, 2].ToString("0.00") + " " + m[row, 3].ToString("0.00") + "]";
            return rows;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r; this.g = g; this.b = b; a = 1;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color black { get { return new Color(0, 0, 0); } }

        /// <summary>
        /// Colours compare exactly here, while Unity's == on Color allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color c, Color d) { return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a; }
        public static bool operator !=(Color c, Color d) { return !(c == d); }
        public override bool Equals(object other) { return other is Color && this == (Color)other; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
        public static float Round(float f) { return (float)Math.Round(f); }
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from seed 0, so every run gives the same numbers until seed is set;
        /// Unity seeds differently on each run.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static int seed { set { generator = new System.Random(value); } }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
