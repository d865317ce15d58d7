/*
 * Holds one combat's stats as serializable data: counts and damage as plain fields, lists of
 * creature types per kind of blow, and per-item tallies keyed by card id. The copy constructor
 * builds a copy that shares no list or dictionary with its source, which is how ChallengeStatsData
 * duplicates each of a challenge's combats without later changes to one showing in the other.
 */
using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// One combat's stats as saved. The lists hold the creature type, as an int, of each blow, kill or
    /// hit; the tallies hold them by the card id of the item that dealt them.
    /// </summary>
    [Serializable]
    public class CombatStatsData
    {
        public float PlayerTotalDamage;
        public int PlayerWeaponAbilityUse;
        public int PlayerArtifactAbilityUse;
        public int EnemyAISpawned;
        public int FriendlyAISpawned;
        public int CompanionAbilityUse;
        public int EnemyCreatureTypes;
        public List<int> PlayerProneFinisher = new List<int>();
        public List<int> PlayerFlurryFinisher = new List<int>();
        public List<int> PlayerCounter = new List<int>();
        public List<int> PlayerReflect = new List<int>();
        public List<int> EnemyAIKilled = new List<int>();
        public List<int> FriendlyAIKilled = new List<int>();
        public List<int> PlayerRiposte = new List<int>();
        public List<int> PlayerBlockBash = new List<int>();
        public List<int> PlayerArmourBreak = new List<int>();
        public List<int> PlayerHitBy = new List<int>();
        public Dictionary<string, List<int>> ItemKillTally = new Dictionary<string, List<int>>();
        public Dictionary<string, List<int>> ItemHitTally = new Dictionary<string, List<int>>();
        public bool WasTrapLevel;

        /// <summary>
        /// Leaves every list and tally empty, as the field initializers set them.
        /// </summary>
        public CombatStatsData()
        {
        }

        /// <summary>
        /// Numbers and flags copy by value, and each list is rebuilt, so adding to the copy's
        /// PlayerCounter leaves a_other's untouched. Every list and tally of a_other is read, so
        /// none of them may be null.
        /// </summary>
        public CombatStatsData(CombatStatsData a_other)
        {
            PlayerTotalDamage = a_other.PlayerTotalDamage;
            PlayerWeaponAbilityUse = a_other.PlayerWeaponAbilityUse;
            PlayerArtifactAbilityUse = a_other.PlayerArtifactAbilityUse;
            EnemyAISpawned = a_other.EnemyAISpawned;
            FriendlyAISpawned = a_other.FriendlyAISpawned;
            CompanionAbilityUse = a_other.CompanionAbilityUse;
            EnemyCreatureTypes = a_other.EnemyCreatureTypes;
            PlayerProneFinisher = new List<int>(a_other.PlayerProneFinisher);
            PlayerFlurryFinisher = new List<int>(a_other.PlayerFlurryFinisher);
            PlayerCounter = new List<int>(a_other.PlayerCounter);
            PlayerReflect = new List<int>(a_other.PlayerReflect);
            EnemyAIKilled = new List<int>(a_other.EnemyAIKilled);
            FriendlyAIKilled = new List<int>(a_other.FriendlyAIKilled);
            PlayerRiposte = new List<int>(a_other.PlayerRiposte);
            PlayerBlockBash = new List<int>(a_other.PlayerBlockBash);
            PlayerArmourBreak = new List<int>(a_other.PlayerArmourBreak);
            PlayerHitBy = new List<int>(a_other.PlayerHitBy);
            ItemKillTally = CopyTally(a_other.ItemKillTally);
            ItemHitTally = CopyTally(a_other.ItemHitTally);
            WasTrapLevel = a_other.WasTrapLevel;
        }

        /// <summary>
        /// Copies one level deep with a new list under each key, so a tally {"x": [1, 2]} becomes a
        /// new dictionary holding a new [1, 2] under "x".
        /// </summary>
        private static Dictionary<string, List<int>> CopyTally(Dictionary<string, List<int>> a_tally)
        {
            Dictionary<string, List<int>> copy = new Dictionary<string, List<int>>();
            foreach (KeyValuePair<string, List<int>> pair in a_tally)
            {
                // Add never meets a repeated key here, since the source dictionary's keys are
                // already distinct.
                copy.Add(pair.Key, new List<int>(pair.Value));
            }
            return copy;
        }
    }
}
