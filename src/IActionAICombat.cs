/// <summary>
/// An AI's combat action.
/// </summary>
public interface IActionAICombat
{
    /// <summary>
    /// Whether others wait for it to end before they attack.
    /// </summary>
    bool IsPolite { get; }
}
