/// <summary>
/// An action that ends with a result.
/// </summary>
public interface IActionResult
{
}
