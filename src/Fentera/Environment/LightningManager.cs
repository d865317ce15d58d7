using System.Collections.Generic;

namespace Fentera.Environment
{
    /// <summary>
    /// Holds the lightning lights that are enabled, which a strike reaches.
    /// </summary>
    public static class LightningManager
    {
        private static readonly List<LightningLight> s_lights = new List<LightningLight>();

        public static void AddLight(LightningLight a_light)
        {
            s_lights.Add(a_light);
        }

        public static void RemoveLight(LightningLight a_light)
        {
            s_lights.Remove(a_light);
        }

        /// <summary>
        /// Hands a strike on to every light that is enabled.
        /// </summary>
        public static void Strike(LightningSource a_source)
        {
            foreach (LightningLight light in s_lights.ToArray())
            {
                light.StartStrikeLighting(a_source);
            }
        }
    }
}
