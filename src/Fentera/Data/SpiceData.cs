using System;

namespace Fentera.Data
{
    /// <summary>
    /// A spice as saved: which spice, this instance, how it is turned, its rarity if overridden,
    /// and how many times it is hidden.
    /// </summary>
    [Serializable]
    public class SpiceData
    {
        public string Id;
        public string InstanceId;
        public float LocalRotX;
        public float LocalRotY;
        public float LocalRotZ;
        public float LocalRotW = 1f;
        public int OverrideRarity;
        public int HideCounter;

        public SpiceData()
        {
        }

        public SpiceData(SpiceData a_other)
        {
            Id = a_other.Id;
            InstanceId = a_other.InstanceId;
            LocalRotX = a_other.LocalRotX;
            LocalRotY = a_other.LocalRotY;
            LocalRotZ = a_other.LocalRotZ;
            LocalRotW = a_other.LocalRotW;
            OverrideRarity = a_other.OverrideRarity;
            HideCounter = a_other.HideCounter;
        }
    }
}
