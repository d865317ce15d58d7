/// <summary>
/// An action that another may take over from.
/// </summary>
public interface IActionTransition
{
}
