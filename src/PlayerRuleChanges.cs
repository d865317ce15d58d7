using System.Collections.Generic;

/// <summary>
/// The rule changes the player has equipped.
/// </summary>
public static class PlayerRuleChanges
{
    private static readonly List<RuleChange> s_equipped = new List<RuleChange>();

    public static IEnumerable<RuleChange> Equipped
    {
        get { return s_equipped; }
    }

    /// <summary>
    /// Equips the rule change; one already equipped stays equipped once.
    /// </summary>
    public static void Equip(RuleChange a_ruleChange)
    {
        if (!s_equipped.Contains(a_ruleChange))
        {
            s_equipped.Add(a_ruleChange);
        }
    }

    public static void UnequipAll()
    {
        s_equipped.Clear();
    }
}
