/// <summary>
/// A card that adds a trial to the challenge; equipped through Trials.
/// </summary>
public class TrialCard : Card
{
}
