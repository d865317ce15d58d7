using System.Collections.Generic;

/// <summary>
/// A set of cards, such as the player's deck.
/// </summary>
public class CardSet
{
    public List<Card> Cards = new List<Card>();
}
