// Stand-in for the Unity engine's maths types (Vector3, Quaternion, Mathf): the members that the
// game's scripts, the rest of this stand-in and the host's part call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// Any axis other than 0 or 1 gives z here, whereas Unity's Vector3 indexer throws
        /// IndexOutOfRangeException for an index outside 0 to 2.
        /// </summary>
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        /// <summary>Moves at most maxDistanceDelta toward target, never past it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            var distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            var half = degrees * Math.PI / 360;
            var s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        /// <summary>Rotates z degrees about z, then x about x, then y about y, as the engine does.</summary>
        public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);

        internal static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return Euler(-Degrees(Math.Asin(f.y)), Degrees(Math.Atan2(f.x, f.z)), 0);
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var t = 2 * Vector3.Cross(axis, v);
            return v + q.w * t + Vector3.Cross(axis, t);
        }

        /// <summary>The Euler angles in degrees, each from 0 to 360.</summary>
        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1))),
            Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(double radians)
        {
            var degrees = (float)(radians * 180 / Math.PI) % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        /// <summary>Below min gives min, else above max gives max.</summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }
}
