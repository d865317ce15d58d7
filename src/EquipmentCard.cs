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
}
