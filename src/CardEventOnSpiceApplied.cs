/// <summary>
/// The event of a spice applied, for listeners of the card it stands on.
/// </summary>
public class CardEventOnSpiceApplied
{
}
