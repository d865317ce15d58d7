/// <summary>
/// How an AI fights: none yet, close in, or from afar.
/// </summary>
public enum AIMode
{
    None,
    Melee,
    Ranged
}
