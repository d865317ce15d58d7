/// <summary>
/// A card of a weapon or artifact that the player equips; its uses are counted by type.
/// </summary>
public class EquipmentCard : Card
{
    public enum EquipmentStatType
    {
        Uses,
        Kills
    }

    /// <summary>
    /// What the player did that a stat of the equipment counts.
    /// </summary>
    public enum ActionType
    {
        BashBlock,
        ArmourBreak,
        HitUsingThis,
        PlayerHit,
        AbilityUse,
        ProneFinisher,
        Counter,
        Reflect,
        Riposte,
        KillUsingAnything,
        KillUsingItem
    }
}
