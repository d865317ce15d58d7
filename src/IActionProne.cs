/// <summary>
/// An action of a creature lying on the ground.
/// </summary>
public interface IActionProne
{
    bool IsProne { get; }
}
