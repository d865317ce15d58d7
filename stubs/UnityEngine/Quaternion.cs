// Stand-in for the Unity engine's Quaternion: unit rotations, composed and applied to vectors.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float a_x, float a_y, float a_z, float a_w)
        {
            x = a_x;
            y = a_y;
            z = a_z;
            w = a_w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>
        /// a_angle degrees about a_axis.
        /// </summary>
        public static Quaternion AngleAxis(float a_angle, Vector3 a_axis)
        {
            double half = a_angle * Math.PI / 360.0;
            Vector3 axis = a_axis.normalized * (float)Math.Sin(half);
            return new Quaternion(axis.x, axis.y, axis.z, (float)Math.Cos(half));
        }

        /// <summary>
        /// The rotation whose forward (z) is a_forward and whose up (y) leans to a_up.
        /// </summary>
        public static Quaternion LookRotation(Vector3 a_forward, Vector3 a_up)
        {
            Vector3 forward = a_forward.normalized;
            Vector3 right = Vector3.Cross(a_up, forward).normalized;
            if (right.magnitude == 0f)
            {
                return FromToForward(forward);
            }
            Vector3 up = Vector3.Cross(forward, right);
            // Columns of the rotation matrix are right, up and forward.
            float trace = right.x + up.y + forward.z;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                return new Quaternion((up.z - forward.y) / s, (forward.x - right.z) / s, (right.y - up.x) / s, 0.25f * s);
            }
            if (right.x > up.y && right.x > forward.z)
            {
                float s = (float)Math.Sqrt(1f + right.x - up.y - forward.z) * 2f;
                return new Quaternion(0.25f * s, (up.x + right.y) / s, (forward.x + right.z) / s, (up.z - forward.y) / s);
            }
            if (up.y > forward.z)
            {
                float s = (float)Math.Sqrt(1f + up.y - right.x - forward.z) * 2f;
                return new Quaternion((up.x + right.y) / s, 0.25f * s, (forward.y + up.z) / s, (forward.x - right.z) / s);
            }
            float t = (float)Math.Sqrt(1f + forward.z - right.x - up.y) * 2f;
            return new Quaternion((forward.x + right.z) / t, (forward.y + up.z) / t, 0.25f * t, (right.y - up.x) / t);
        }

        public static Quaternion LookRotation(Vector3 a_forward)
        {
            return LookRotation(a_forward, Vector3.up);
        }

        /// <summary>
        /// a_from turned toward a_to by a_maxDegrees at most, along the shorter way.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion a_from, Quaternion a_to, float a_maxDegrees)
        {
            double dot = a_from.x * a_to.x + a_from.y * a_to.y + a_from.z * a_to.z + a_from.w * a_to.w;
            float sign = dot < 0.0 ? -1f : 1f;
            double half = Math.Acos(Math.Min(1.0, Math.Abs(dot)));
            double angle = half * 360.0 / Math.PI;
            if (angle <= a_maxDegrees || half < 1e-6)
            {
                return a_to;
            }
            double t = a_maxDegrees / angle;
            float wFrom = (float)(Math.Sin((1.0 - t) * half) / Math.Sin(half));
            float wTo = sign * (float)(Math.Sin(t * half) / Math.Sin(half));
            return new Quaternion(a_from.x * wFrom + a_to.x * wTo, a_from.y * wFrom + a_to.y * wTo, a_from.z * wFrom + a_to.z * wTo, a_from.w * wFrom + a_to.w * wTo);
        }

        private static Quaternion FromToForward(Vector3 a_forward)
        {
            Vector3 axis = Vector3.Cross(new Vector3(0f, 0f, 1f), a_forward);
            if (axis.magnitude == 0f)
            {
                return a_forward.z >= 0f ? identity : new Quaternion(0f, 1f, 0f, 0f);
            }
            double angle = Math.Acos(Math.Max(-1.0, Math.Min(1.0, a_forward.z))) * 180.0 / Math.PI;
            return AngleAxis((float)angle, axis);
        }

        /// <summary>
        /// The rotation a_t of the way from a_from to a_to along the shorter arc, a_t clamped to 0..1.
        /// </summary>
        public static Quaternion Slerp(Quaternion a_from, Quaternion a_to, float a_t)
        {
            a_t = Mathf.Clamp01(a_t);
            double dot = a_from.x * a_to.x + a_from.y * a_to.y + a_from.z * a_to.z + a_from.w * a_to.w;
            float sign = dot < 0.0 ? -1f : 1f;
            dot = Math.Min(1.0, Math.Abs(dot));
            double angle = Math.Acos(dot);
            double sin = Math.Sin(angle);
            float wFrom = sin < 1e-6 ? 1f - a_t : (float)(Math.Sin((1.0 - a_t) * angle) / sin);
            float wTo = (sin < 1e-6 ? a_t : (float)(Math.Sin(a_t * angle) / sin)) * sign;
            return new Quaternion(a_from.x * wFrom + a_to.x * wTo, a_from.y * wFrom + a_to.y * wTo, a_from.z * wFrom + a_to.z * wTo, a_from.w * wFrom + a_to.w * wTo);
        }

        /// <summary>
        /// a_z degrees about z, then a_x about x, then a_y about y.
        /// </summary>
        public static Quaternion Euler(float a_x, float a_y, float a_z)
        {
            return AngleAxis(a_y, new Vector3(0f, 1f, 0f)) * AngleAxis(a_x, new Vector3(1f, 0f, 0f)) * AngleAxis(a_z, new Vector3(0f, 0f, 1f));
        }

        /// <summary>
        /// Whether the two turn things the same way, to within a rounding error.
        /// </summary>
        public static bool operator ==(Quaternion a_left, Quaternion a_right)
        {
            // The absolute value makes a rotation equal its own negation in this stub. Identity
            // (0, 0, 0, 1) against (0, 0, 0, -1) gives a dot of -1, whose absolute value 1 passes
            // the test. Unity compares the signed dot, so it answers false.
            return Math.Abs(a_left.x * a_right.x + a_left.y * a_right.y + a_left.z * a_right.z + a_left.w * a_right.w) > 0.999999f;
        }

        public static bool operator !=(Quaternion a_left, Quaternion a_right)
        {
            return !(a_left == a_right);
        }

        public override bool Equals(object a_other)
        {
            // Here Equals goes through the tolerant ==, so rotations that are merely close, or
            // negated, count as equal. Unity's Equals compares the four components exactly.
            return a_other is Quaternion && this == (Quaternion)a_other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1;
        }

        public static Quaternion Inverse(Quaternion a_rotation)
        {
            return new Quaternion(-a_rotation.x, -a_rotation.y, -a_rotation.z, a_rotation.w);
        }

        public static Quaternion operator *(Quaternion a_left, Quaternion a_right)
        {
            return new Quaternion(
                a_left.w * a_right.x + a_left.x * a_right.w + a_left.y * a_right.z - a_left.z * a_right.y,
                a_left.w * a_right.y + a_left.y * a_right.w + a_left.z * a_right.x - a_left.x * a_right.z,
                a_left.w * a_right.z + a_left.z * a_right.w + a_left.x * a_right.y - a_left.y * a_right.x,
                a_left.w * a_right.w - a_left.x * a_right.x - a_left.y * a_right.y - a_left.z * a_right.z);
        }

        public static Vector3 operator *(Quaternion a_rotation, Vector3 a_point)
        {
            Vector3 axis = new Vector3(a_rotation.x, a_rotation.y, a_rotation.z);
            Vector3 t = Vector3.Cross(axis, a_point) * 2f;
            return a_point + t * a_rotation.w + Vector3.Cross(axis, t);
        }
    }
}
