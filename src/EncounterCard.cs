using NodeCanvas.Framework;

/// <summary>
/// A card of an encounter, which runs the encounter's tasks as their owner system. A returned
/// encounter goes back to its deck.
/// </summary>
public class EncounterCard : Card, ITaskSystem
{
    public void Return()
    {
        Deal(this, DeckManager.Instance.GetDefaultContainer(CardType));
    }
}
