/// <summary>
/// How the player's run ended: with the challenge, by forfeit, or by death.
/// </summary>
public enum PlayerEndRunType
{
    Challenge,
    Forfeit,
    Death
}
