/// <summary>
/// The buttons that the interface and combat react to.
/// </summary>
public enum InputButton
{
    Up,
    Down,
    Left,
    Right,
    Select,
    Back,
    Weapon,
    Artifact
}
