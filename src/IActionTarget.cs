/// <summary>
/// An action aimed at a target.
/// </summary>
public interface IActionTarget
{
}
