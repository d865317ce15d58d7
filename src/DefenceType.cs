/// <summary>
/// The kinds of attack that the player has a defence against.
/// </summary>
public enum DefenceType
{
    Melee,
    Ranged,
}
