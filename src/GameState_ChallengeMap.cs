/// <summary>
/// The state of the game's challenge map, entered from the boot.
/// </summary>
public class GameState_ChallengeMap : GameState
{
}
