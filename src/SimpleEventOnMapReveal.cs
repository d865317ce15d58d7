/// <summary>
/// The event of map slots revealed, for any listener.
/// </summary>
public class SimpleEventOnMapReveal
{
}
