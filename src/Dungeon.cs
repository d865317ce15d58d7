using System;
using System.Collections.Generic;
using Fentera.Data;

/// <summary>
/// A challenge's dungeon, and the deck the player starts it with.
/// </summary>
[Serializable]
public class Dungeon
{
    /// <summary>
    /// How many cards of a rarity a deck may hold.
    /// </summary>
    [Serializable]
    public struct CardRarityRule
    {
        public CardRarity Rarity;
        public int Limit;
    }

    /// <summary>
    /// The saved data of the set's cards, which a new attempt starts with.
    /// </summary>
    public List<CardData> CreateStartingDeckData(CardSet a_cardSet)
    {
        return a_cardSet.Cards.ConvertAll(a_card => new CardData(a_card.CardData));
    }
}
