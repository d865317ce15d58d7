/// <summary>
/// The kinds of card, each with its default deck.
/// </summary>
public enum CardType
{
    Gain,
    Pain,
    Encounter,
    Equipment
}
