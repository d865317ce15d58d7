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

        public static int Abs(int a_value)
        {
            return Math.Abs(a_value);
        }

        public static float Abs(float a_value)
        {
            return Math.Abs(a_value);
        }

        public static int Min(int a_left, int a_right)
        {
            return Math.Min(a_left, a_right);
        }

        public static float Min(float a_left, float a_right)
        {
            return Math.Min(a_left, a_right);
        }

        public static int Max(int a_left, int a_right)
        {
            return Math.Max(a_left, a_right);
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
