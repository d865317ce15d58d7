/// <summary>
/// An action of lying on the ground, or of getting up from it.
/// </summary>
public interface IActionProne
{
    /// <summary>
    /// Whether it still holds the creature down; false once it is getting up.
    /// </summary>
    bool IsProne { get; }
}
