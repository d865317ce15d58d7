/// <summary>
/// The mode that builds a deck with a companion, the companion being the one whose card is in the
/// deck.
/// </summary>
public class CompanionDeckBuilderMode : DeckBuilderMode
{
    /// <summary>
    /// The prefab of the deck's companion card, or null while the deck holds none.
    /// </summary>
    public CompanionCard CurrentCompanionCardPrefab
    {
        get
        {
            Card card = Source.Find(a_card => a_card is CompanionCard);
            return card != null ? CardManager.Instance.GetCardById(card.CardData.Id) as CompanionCard : null;
        }
    }
}
