// Stand-in for the value types of the Unity engine (namespace UnityEngine), which can't be had
// here: only the members the game's scripts call, with the plain maths they stand for.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float sqrMagnitude { get { return x * x + y * y; } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    /// <summary>A rectangle; for the GUI, y runs down from the top of the screen.</summary>
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
        public override string ToString() { return string.Format("[{0:0} {1:0} {2:0} {3:0}]", x, y, width, height); }
    }

    public struct Bounds
    {
        public Vector3 center, size;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        /// <summary>Eases from 'from' to 'to' by the fraction t, smoothed at both ends.</summary>
        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
    }

    /// <summary>The float Range includes both ends; the int Range leaves out its upper end.</summary>
    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int seed { set { generator = new System.Random(value); } }
        /// <summary>
        /// NextDouble stays below 1, so this stub never returns max itself, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is ignored here, so nothing is added; in Unity this attribute makes
        /// the engine add the named component along with the script.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
