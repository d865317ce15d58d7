/// <summary>
/// Equipment held as the player's weapon.
/// </summary>
public class Weapon : Equipment
{
}
