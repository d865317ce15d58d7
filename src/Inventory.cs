/// <summary>
/// The player's equipped weapon and artifact.
/// </summary>
public static class Inventory
{
    public static bool IsEquipped(InventoryData a_data, EquipmentCard a_card)
    {
        return IsCard(a_data.Weapon, a_card) || IsCard(a_data.Artifact, a_card);
    }

    private static bool IsCard(Equipment a_equipment, EquipmentCard a_card)
    {
        return a_equipment != null && a_equipment.Card == a_card;
    }
}
