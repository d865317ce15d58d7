/// <summary>
/// The ways the player controls the game.
/// </summary>
public class UserInputControl
{
    public enum ControlMethod
    {
        Controller,
        KeyboardMouse
    }
}
