/// <summary>
/// The state of the game's intro, entered from the boot.
/// </summary>
public class GameState_Intro : GameState
{
}
