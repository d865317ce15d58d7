/// <summary>
/// How a run ended for the player, if it did.
/// </summary>
public enum PlayerDeathType
{
    None,
    Combat,
    Wounds,
    Starvation,
    Forfeit
}
