// Stand-in for the Unity engine's vector types: Vector2, Vector3 and Vector4, and Bounds.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds the vector arithmetic that scripts use; as in Unity, Vector2 equality allows a
    /// squared-distance tolerance of 1e-10.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float a_x, float a_y)
        {
            x = a_x;
            y = a_y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        public static Vector2 operator +(Vector2 a_left, Vector2 a_right)
        {
            return new Vector2(a_left.x + a_right.x, a_left.y + a_right.y);
        }

        public static Vector2 operator -(Vector2 a_left, Vector2 a_right)
        {
            return new Vector2(a_left.x - a_right.x, a_left.y - a_right.y);
        }

        /// <summary>
        /// The z value is dropped. Unity also converts Vector2 to Vector3 implicitly, but only this
        /// direction exists here.
        /// </summary>
        public static implicit operator Vector2(Vector3 a_vector)
        {
            return new Vector2(a_vector.x, a_vector.y);
        }

        public static Vector2 operator *(Vector2 a_vector, float a_scale)
        {
            return new Vector2(a_vector.x * a_scale, a_vector.y * a_scale);
        }

        public static bool operator ==(Vector2 a_left, Vector2 a_right)
        {
            return (a_left - a_right).sqrMagnitude < 1e-10f;
        }

        public static bool operator !=(Vector2 a_left, Vector2 a_right)
        {
            return !(a_left == a_right);
        }

        public override bool Equals(object a_other)
        {
            // Unity's Equals compares the components exactly; here it uses the tolerant == above,
            // so vectors a hair apart count as equal.
            return a_other is Vector2 && this == (Vector2)a_other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2;
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float a_x, float a_y, float a_z)
        {
            x = a_x;
            y = a_y;
            z = a_z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public void Normalize()
        {
            this = normalized;
        }

        /// <summary>
        /// This vector at length 1; a vector too short to scale gives zero.
        /// </summary>
        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > 1e-5f ? this / length : zero;
            }
        }

        public static Vector3 Lerp(Vector3 a_from, Vector3 a_to, float a_t)
        {
            return a_from + (a_to - a_from) * Mathf.Clamp01(a_t);
        }

        /// <summary>
        /// Mathf.SmoothDamp on each axis.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 a_current, Vector3 a_target, ref Vector3 a_velocity, float a_smoothTime)
        {
            return new Vector3(Mathf.SmoothDamp(a_current.x, a_target.x, ref a_velocity.x, a_smoothTime), Mathf.SmoothDamp(a_current.y, a_target.y, ref a_velocity.y, a_smoothTime), Mathf.SmoothDamp(a_current.z, a_target.z, ref a_velocity.z, a_smoothTime));
        }

        public static Vector3 Cross(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.y * a_right.z - a_left.z * a_right.y, a_left.z * a_right.x - a_left.x * a_right.z, a_left.x * a_right.y - a_left.y * a_right.x);
        }

        public static float Distance(Vector3 a_from, Vector3 a_to)
        {
            return (a_to - a_from).magnitude;
        }

        public static float Dot(Vector3 a_left, Vector3 a_right)
        {
            return a_left.x * a_right.x + a_left.y * a_right.y + a_left.z * a_right.z;
        }

        public static Vector3 Scale(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x * a_right.x, a_left.y * a_right.y, a_left.z * a_right.z);
        }

        public void Scale(Vector3 a_scale)
        {
            this = Scale(this, a_scale);
        }

        public static Vector3 operator +(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x + a_right.x, a_left.y + a_right.y, a_left.z + a_right.z);
        }

        public static Vector3 operator -(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x - a_right.x, a_left.y - a_right.y, a_left.z - a_right.z);
        }

        public static Vector3 operator -(Vector3 a_vector)
        {
            return new Vector3(-a_vector.x, -a_vector.y, -a_vector.z);
        }

        public static Vector3 operator *(Vector3 a_vector, float a_scale)
        {
            return new Vector3(a_vector.x * a_scale, a_vector.y * a_scale, a_vector.z * a_scale);
        }

        public static Vector3 operator /(Vector3 a_vector, float a_divisor)
        {
            return new Vector3(a_vector.x / a_divisor, a_vector.y / a_divisor, a_vector.z / a_divisor);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float a_x, float a_y, float a_z, float a_w)
        {
            x = a_x;
            y = a_y;
            z = a_z;
            w = a_w;
        }
    }

    /// <summary>
    /// A box; only its size is kept.
    /// </summary>
    public struct Bounds
    {
        public Vector3 size;
    }
}
