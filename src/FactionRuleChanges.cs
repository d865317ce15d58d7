using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rule changes each faction brings, in the order they are applied: each application equips
/// the faction's next one.
/// </summary>
public class FactionRuleChanges : MonoBehaviour
{
    [Serializable]
    public class FactionData
    {
        public CreatureType Faction;
        public List<RuleChange> RuleChanges = new List<RuleChange>();
    }

    private static FactionRuleChanges m_instance;
    public static FactionRuleChanges Instance { get { return m_instance; } }

    [SerializeField]
    private List<FactionData> m_factions = new List<FactionData>();

    private readonly Dictionary<CreatureType, int> m_applied = new Dictionary<CreatureType, int>();

    /// <summary>
    /// Equips the faction's next rule change; a faction with none left, or none listed, changes
    /// nothing.
    /// </summary>
    public void ApplyNextRuleChanges(CreatureType a_faction)
    {
        FactionData data = m_factions.Find(a_data => a_data.Faction == a_faction);
        int applied;
        m_applied.TryGetValue(a_faction, out applied);
        if (data != null && applied < data.RuleChanges.Count)
        {
            PlayerRuleChanges.Equip(data.RuleChanges[applied]);
            m_applied[a_faction] = applied + 1;
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
