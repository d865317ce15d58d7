namespace Fentera.RNG
{
    /// <summary>
    /// A source of random numbers.
    /// </summary>
    public interface IRNG
    {
        /// <summary>
        /// From a_min up to but not including a_max.
        /// </summary>
        int NextInt(int a_min, int a_max);

        /// <summary>
        /// From a_min up to a_max.
        /// </summary>
        float NextFloat(float a_min, float a_max);
    }
}
