// Stands in for the Unity engine: its vectors, rotation, colour and float maths.
using System;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);

        public static float Distance(Vector2 a, Vector2 b)
        {
            return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>
        /// A zero vector turns into NaN here, while Unity's Normalize sets a vector shorter than
        /// 1e-5 to zero.
        /// </summary>
        public void Normalize()
        {
            var length = Distance(zero, this);
            x /= length;
            y /= length;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        // Euler angles in degrees, turned about z, then x, then y
        public Vector3 eulerAngles
        {
            set
            {
                float cx = MathF.Cos(value.x / 2 / Mathf.Rad2Deg), sx = MathF.Sin(value.x / 2 / Mathf.Rad2Deg);
                float cy = MathF.Cos(value.y / 2 / Mathf.Rad2Deg), sy = MathF.Sin(value.y / 2 / Mathf.Rad2Deg);
                float cz = MathF.Cos(value.z / 2 / Mathf.Rad2Deg), sz = MathF.Sin(value.z / 2 / Mathf.Rad2Deg);
                x = cy * sx * cz + sy * cx * sz;
                y = sy * cx * cz - cy * sx * sz;
                z = cy * cx * sz - sy * sx * cz;
                w = cx * cy * cz + sx * sy * sz;
            }
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color clear => new Color(0, 0, 0, 0);
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }
}
