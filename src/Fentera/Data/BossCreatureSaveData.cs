using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// One creature's boss names not yet drawn, by index, in each of its three groups.
    /// </summary>
    [Serializable]
    public class BossCreatureSaveData
    {
        public int CreatureType;
        public List<int> NamingIndicesA = new List<int>();
        public List<int> NamingIndicesB = new List<int>();
        public List<int> NamingIndicesC = new List<int>();
    }
}
