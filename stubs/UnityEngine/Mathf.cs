// Stand-in for the Unity engine's Mathf: float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float a_value)
        {
            return (float)Math.Sin(a_value);
        }

        public static float Cos(float a_value)
        {
            return (float)Math.Cos(a_value);
        }

        /// <summary>
        /// Equal within a millionth of the larger value, or within a few float epsilons near zero.
        /// </summary>
        public static bool Approximately(float a_left, float a_right)
        {
            return Math.Abs(a_right - a_left) < Math.Max(1e-6f * Math.Max(Math.Abs(a_left), Math.Abs(a_right)), float.Epsilon * 8f);
        }
    }
}
