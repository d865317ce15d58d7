// Stand-in for the Unity engine's Mathf: float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Tan(float a_value)
        {
            return (float)Math.Tan(a_value);
        }

        /// <summary>
        /// Where a_value lies from a_from (0) to a_to (1), clamped; 0 when the two are equal.
        /// </summary>
        public static float InverseLerp(float a_from, float a_to, float a_value)
        {
            return a_from == a_to ? 0f : Clamp01((a_value - a_from) / (a_to - a_from));
        }

        /// <summary>
        /// Moves a_current toward a_target as a critically damped spring that takes about
        /// a_smoothTime to get there, without overshooting; a_velocity carries the speed from call to
        /// call, and each call covers this frame's time.
        /// </summary>
        public static float SmoothDamp(float a_current, float a_target, ref float a_velocity, float a_smoothTime)
        {
            float deltaTime = Time.deltaTime;
            if (deltaTime <= 0f)
            {
                return a_current;
            }
            float omega = 2f / Max(0.0001f, a_smoothTime);
            float x = omega * deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = a_current - a_target;
            float temp = (a_velocity + omega * change) * deltaTime;
            a_velocity = (a_velocity - omega * temp) * decay;
            float result = a_target + (change + temp) * decay;
            if ((a_target - a_current > 0f) == (result > a_target))
            {
                result = a_target;
                a_velocity = 0f;
            }
            return result;
        }

        public static float Sin(float a_value)
        {
            return (float)Math.Sin(a_value);
        }

        public static float Cos(float a_value)
        {
            return (float)Math.Cos(a_value);
        }

        public static float Lerp(float a_from, float a_to, float a_t)
        {
            return a_from + (a_to - a_from) * Clamp01(a_t);
        }

        public static float Clamp01(float a_value)
        {
            return Clamp(a_value, 0f, 1f);
        }

        public static float Clamp(float a_value, float a_min, float a_max)
        {
            return a_value < a_min ? a_min : (a_value > a_max ? a_max : a_value);
        }

        public static int Clamp(int a_value, int a_min, int a_max)
        {
            return a_value < a_min ? a_min : (a_value > a_max ? a_max : a_value);
        }

        public static int Min(int a_left, int a_right)
        {
            return Math.Min(a_left, a_right);
        }

        public static int Max(int a_left, int a_right)
        {
            return Math.Max(a_left, a_right);
        }

        /// <summary>
        /// Smooth gradient noise from about 0 to 1; the same point always gives the same value.
        /// </summary>
        public static float PerlinNoise(float a_x, float a_y)
        {
            int x0 = (int)Math.Floor(a_x);
            int y0 = (int)Math.Floor(a_y);
            float fx = a_x - x0;
            float fy = a_y - y0;
            float u = Fade(fx);
            float v = Fade(fy);
            float bottom = Lerp(Gradient(x0, y0, fx, fy), Gradient(x0 + 1, y0, fx - 1f, fy), u);
            float top = Lerp(Gradient(x0, y0 + 1, fx, fy - 1f), Gradient(x0 + 1, y0 + 1, fx - 1f, fy - 1f), u);
            return Clamp01(0.5f + 0.70710678f * Lerp(bottom, top, v));
        }

        private static float Fade(float a_t)
        {
            return a_t * a_t * a_t * (a_t * (a_t * 6f - 15f) + 10f);
        }

        /// <summary>
        /// The dot product of the offset with one of eight fixed directions, picked by hashing the corner.
        /// </summary>
        private static float Gradient(int a_x, int a_y, float a_dx, float a_dy)
        {
            uint hash = unchecked((uint)(a_x * 73856093) ^ (uint)(a_y * 19349663));
            hash = unchecked((hash ^ (hash >> 13)) * 0x5bd1e995);
            double angle = (hash >> 29) * Math.PI / 4.0;
            return (float)(Math.Cos(angle) * a_dx + Math.Sin(angle) * a_dy);
        }

        /// <summary>
        /// Equal within a millionth of the larger value, or within a few float epsilons near zero.
        /// </summary>
        public static bool Approximately(float a_left, float a_right)
        {
            return Math.Abs(a_right - a_left) < Math.Max(1e-6f * Math.Max(Math.Abs(a_left), Math.Abs(a_right)), float.Epsilon * 8f);
        }

        public static int Abs(int a_value)
        {
            return Math.Abs(a_value);
        }

        public static float Abs(float a_value)
        {
            return Math.Abs(a_value);
        }

        /// <summary>
        /// 1 for zero and above, -1 below.
        /// </summary>
        public static float Sign(float a_value)
        {
            return a_value >= 0f ? 1f : -1f;
        }

        public static float Min(float a_left, float a_right)
        {
            return Math.Min(a_left, a_right);
        }

        public static float Max(float a_left, float a_right)
        {
            return Math.Max(a_left, a_right);
        }

        public static float Floor(float a_value)
        {
            return (float)Math.Floor(a_value);
        }

        public static float Ceil(float a_value)
        {
            return (float)Math.Ceiling(a_value);
        }

        /// <summary>
        /// Halves go to the even neighbour, as in Unity: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static float Round(float a_value)
        {
            return (float)Math.Round(a_value);
        }

        public static int FloorToInt(float a_value)
        {
            return (int)Math.Floor(a_value);
        }

        public static int CeilToInt(float a_value)
        {
            return (int)Math.Ceiling(a_value);
        }

        public static int RoundToInt(float a_value)
        {
            return (int)Math.Round(a_value);
        }
    }
}
