namespace Fentera.RNG
{
    /// <summary>
    /// Random numbers from a seed: the same seed gives the same draws.
    /// </summary>
    public class SystemRNG : IRNG
    {
        private readonly System.Random m_random;

        public SystemRNG(int a_seed)
        {
            m_random = new System.Random(a_seed);
        }

        public int NextInt(int a_min, int a_max)
        {
            return m_random.Next(a_min, a_max);
        }

        public float NextFloat(float a_min, float a_max)
        {
            return a_min + (float)m_random.NextDouble() * (a_max - a_min);
        }
    }
}
