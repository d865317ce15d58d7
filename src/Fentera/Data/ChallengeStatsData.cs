using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// A challenge's stats as saved: the stats of each of its combats, in order.
    /// </summary>
    [Serializable]
    public class ChallengeStatsData
    {
        public List<CombatStatsData> CombatStatsData = new List<CombatStatsData>();

        public ChallengeStatsData()
        {
        }

        public ChallengeStatsData(ChallengeStatsData a_other)
        {
            CombatStatsData = a_other.CombatStatsData.ConvertAll(a_data => new CombatStatsData(a_data));
        }
    }
}
