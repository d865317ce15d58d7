/// <summary>
/// The state of the game's attract screen, entered from the boot.
/// </summary>
public class GameState_Attract : GameState
{
}
