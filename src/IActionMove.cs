/// <summary>
/// An action that moves its creature.
/// </summary>
public interface IActionMove
{
}
