/// <summary>
/// The event of a spice applied, for any listener.
/// </summary>
public class SimpleEventOnSpiceApplied
{
}
