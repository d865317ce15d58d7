/// <summary>
/// The buttons that the interface reacts to.
/// </summary>
public enum InputButton
{
    Up,
    Down,
    Left,
    Right,
    Select,
    Back
}
