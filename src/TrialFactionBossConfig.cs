using System;
using UnityEngine;

/// <summary>
/// A faction's trial bosses and their support monsters: for each monster, the cards it may be and the
/// AI setups it takes at each difficulty.
/// </summary>
public class TrialFactionBossConfig : ScriptableObject
{
    [Serializable]
    public class BossConfig
    {
        public MonsterConfig[] MonsterConfig = new MonsterConfig[0];
    }

    [Serializable]
    public class SupportConfig
    {
        public MonsterConfig[] MonsterConfig = new MonsterConfig[0];

        /// <summary>
        /// How many support cards are dealt, and how many of them are brimstone, by difficulty.
        /// </summary>
        public SupportQuantityData[] SupportQuantityData = new SupportQuantityData[0];
    }

    /// <summary>
    /// Monsters for the support factions flagged in Faction: their AI setups, whose order numbers
    /// the boss's names, and the card prefabs that may play them.
    /// </summary>
    [Serializable]
    public class MonsterConfig
    {
        public CreatureType Faction;
        public DifficultyData[] DifficultyData = new DifficultyData[0];
        public MonsterCard[] CardPrefabs = new MonsterCard[0];
    }

    /// <summary>
    /// An AI setup: the class and category of the card, and its monsters by difficulty.
    /// </summary>
    [Serializable]
    public class DifficultyData
    {
        public MonsterData[] MonsterData = new MonsterData[0];
        public AIClassType ClassType;
        public int Category;
    }

    [Serializable]
    public class MonsterData
    {
        public int Count;
        public bool Brimstone;
    }

    [Serializable]
    public class SupportQuantityData
    {
        public int CardQuantity;
        public int BrimstoneQuantity;
    }

    public CreatureType Faction;
    public BossConfig BossData = new BossConfig();
    public SupportConfig SupportData = new SupportConfig();
}
