/// <summary>
/// An action during which the AI keep off their target.
/// </summary>
public interface IActionRepel
{
    /// <summary>
    /// How strongly it keeps them off; 0 does not.
    /// </summary>
    int Repellent { get; }
}
