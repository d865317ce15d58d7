/// <summary>
/// What the player has equipped.
/// </summary>
public class InventoryData
{
    public Equipment Weapon;
    public Equipment Artifact;
}
