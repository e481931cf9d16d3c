// Stand-in for the Unity engine, written for this project: the value types and helpers the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float a_fX, float a_fY) { x = a_fX; y = a_fY; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static Vector2 operator +(Vector2 a_A, Vector2 a_B) { return new Vector2(a_A.x + a_B.x, a_A.y + a_B.y); }
        public static Vector2 operator *(Vector2 a_A, float a_f) { return new Vector2(a_A.x * a_f, a_A.y * a_f); }
        public static implicit operator Vector3(Vector2 a_V) { return new Vector3(a_V.x, a_V.y, 0f); }
        public static implicit operator Vector2(Vector3 a_V) { return new Vector2(a_V.x, a_V.y); }

        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float a_fX, float a_fY, float a_fZ) { x = a_fX; y = a_fY; z = a_fZ; }
        public Vector3(float a_fX, float a_fY) : this(a_fX, a_fY, 0f) { }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 operator +(Vector3 a_A, Vector3 a_B) { return new Vector3(a_A.x + a_B.x, a_A.y + a_B.y, a_A.z + a_B.z); }
        public static Vector3 operator -(Vector3 a_A, Vector3 a_B) { return new Vector3(a_A.x - a_B.x, a_A.y - a_B.y, a_A.z - a_B.z); }
        public static Vector3 operator -(Vector3 a_A) { return new Vector3(-a_A.x, -a_A.y, -a_A.z); }
        public static Vector3 operator *(Vector3 a_A, float a_f) { return new Vector3(a_A.x * a_f, a_A.y * a_f, a_A.z * a_f); }

        //>Linear blend, t clamped to [0, 1].
        public static Vector3 Lerp(Vector3 a_From, Vector3 a_To, float a_fT)
        {
            a_fT = Mathf.Clamp01(a_fT);
            return a_From + (a_To - a_From) * a_fT;
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float a_fX, float a_fY, float a_fZ, float a_fW) { x = a_fX; y = a_fY; z = a_fZ; w = a_fW; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        //>Rotation of a_fAngle degrees about a_Axis.
        internal static Quaternion AngleAxis(float a_fAngle, Vector3 a_Axis)
        {
            float l_fLength = (float)Math.Sqrt(a_Axis.x * a_Axis.x + a_Axis.y * a_Axis.y + a_Axis.z * a_Axis.z);
            float l_fHalf = a_fAngle * Mathf.Deg2Rad * 0.5f;
            float l_fSin = Mathf.Sin(l_fHalf) / l_fLength;
            return new Quaternion(a_Axis.x * l_fSin, a_Axis.y * l_fSin, a_Axis.z * l_fSin, Mathf.Cos(l_fHalf));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                                  a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            //>v' = v + 2w(u x v) + 2u x (u x v), u the vector part.
            float l_fTx = 2f * (q.y * v.z - q.z * v.y);
            float l_fTy = 2f * (q.z * v.x - q.x * v.z);
            float l_fTz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * l_fTx + (q.y * l_fTz - q.z * l_fTy),
                               v.y + q.w * l_fTy + (q.z * l_fTx - q.x * l_fTz),
                               v.z + q.w * l_fTz + (q.x * l_fTy - q.y * l_fTx));
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float a_fX, float a_fY, float a_fWidth, float a_fHeight) { x = a_fX; y = a_fY; width = a_fWidth; height = a_fHeight; }

        //>Moving one edge keeps the opposite edge where it is.
        public float xMin { get { return x; } set { width += x - value; x = value; } }
        public float yMin { get { return y; } set { height += y - value; y = value; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMax { get { return y + height; } set { height = value - y; } }

        /// <summary>
        /// Prints bare numbers, unlike Unity's Rect, which labels each value as x:, y:, width: and
        /// height:.
        /// </summary>
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float a_fR, float a_fG, float a_fB, float a_fA) { r = a_fR; g = a_fG; b = a_fB; a = a_fA; }
        public Color(float a_fR, float a_fG, float a_fB) : this(a_fR, a_fG, a_fB, 1f) { }

        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }

        //>Linear blend, t clamped to [0, 1].
        public static Color Lerp(Color a_From, Color a_To, float a_fT)
        {
            a_fT = Mathf.Clamp01(a_fT);
            return new Color(a_From.r + (a_To.r - a_From.r) * a_fT, a_From.g + (a_To.g - a_From.g) * a_fT,
                             a_From.b + (a_To.b - a_From.b) * a_fT, a_From.a + (a_To.a - a_From.a) * a_fT);
        }

        public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask a_Mask) { return a_Mask.value; }
        public static implicit operator LayerMask(int a_iValue) { return new LayerMask { value = a_iValue }; }
    }

    public enum KeyCode
    {
        Alpha1 = 49,
        Alpha2 = 50
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        /// <summary>
        /// Deg2Rad and Clamp01 here, like Quaternion.AngleAxis, are internal, while Unity makes all
        /// three public.
        /// </summary>
        internal const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 57.29578f;

        public static float Abs(float a_f) { return Math.Abs(a_f); }
        public static float Sin(float a_f) { return (float)Math.Sin(a_f); }
        public static float Cos(float a_f) { return (float)Math.Cos(a_f); }
        internal static float Clamp01(float a_f) { return a_f < 0f ? 0f : (a_f > 1f ? 1f : a_f); }
    }

    public static class Random
    {
        internal static System.Random s_Generator = new System.Random();

        //>Float range: both ends included.
        public static float Range(float a_fMin, float a_fMax)
        {
            return a_fMin + (float)s_Generator.NextDouble() * (a_fMax - a_fMin);
        }

        //>Integer range: the maximum is excluded.
        public static int Range(int a_iMin, int a_iMax)
        {
            return a_iMax <= a_iMin ? a_iMin : s_Generator.Next(a_iMin, a_iMax);
        }
    }
}
