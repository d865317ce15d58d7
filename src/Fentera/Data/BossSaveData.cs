using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// The boss names, as saved: each creature's names not yet drawn, and the name chat chose last.
    /// </summary>
    [Serializable]
    public class BossSaveData
    {
        public List<BossCreatureSaveData> CreatureSaveData = new List<BossCreatureSaveData>();
        public string TwitchBossName;
    }
}
