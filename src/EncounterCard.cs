using Fentera.Data;
using NodeCanvas.Framework;

/// <summary>
/// A card of an encounter, which runs the encounter's tasks as their owner system. It is revealed
/// face up on the map, and complete once played out. A returned encounter goes back to its deck.
/// </summary>
public class EncounterCard : Card, ITaskSystem
{
    public bool Complete { get; set; }

    public bool Revealed { get; set; }

    /// <summary>
    /// Whether its face shows.
    /// </summary>
    public bool FaceUp { get; private set; }

    public void Return()
    {
        Deal(this, DeckManager.Instance.GetDefaultContainer(CardType));
    }

    /// <summary>
    /// Turns the card to show its face once revealed.
    /// </summary>
    public void UpdateRevealedAppearance()
    {
        FaceUp = Revealed;
    }

    public override CardData Save()
    {
        return new EncounterCardData(base.Save()) { Revealed = Revealed, Complete = Complete };
    }
}
