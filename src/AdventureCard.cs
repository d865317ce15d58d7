/// <summary>
/// The trial card that sets the challenge's adventure; only one is tracked at a time.
/// </summary>
public class AdventureCard : TrialCard
{
}
