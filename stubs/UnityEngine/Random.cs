// Stand-in for the Unity engine's Random: seedable with InitState, and seeded the same at every start.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random(0);

        public static void InitState(int a_seed)
        {
            s_random = new System.Random(a_seed);
        }

        /// <summary>
        /// From a_min up to but not including a_max.
        /// </summary>
        public static int Range(int a_min, int a_max)
        {
            return a_max <= a_min ? a_min : s_random.Next(a_min, a_max);
        }

        /// <summary>
        /// From a_min to a_max, both included.
        /// </summary>
        public static float Range(float a_min, float a_max)
        {
            return a_min + (float)s_random.NextDouble() * (a_max - a_min);
        }
    }
}
