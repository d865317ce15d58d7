using System.Collections.Generic;

/// <summary>
/// The rule changes the player has equipped.
/// </summary>
public static class PlayerRuleChanges
{
    private static readonly List<RuleChange> s_equipped = new List<RuleChange>();

    public static void UnequipAll()
    {
        s_equipped.Clear();
    }
}
