using System.Collections.Generic;

/// <summary>
/// An adventure's cards, kept through a run.
/// </summary>
public static class Adventure
{
    public static readonly List<Card> LastChosenCards = new List<Card>();
    public static readonly List<Card> CardsToRecirculate = new List<Card>();
    public static readonly List<Card> LastDealerCardInstances = new List<Card>();
}
