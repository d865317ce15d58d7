using System.Collections.Generic;

/// <summary>
/// Lists of cards and of links to cards.
/// </summary>
public static class CardExtensions
{
    /// <summary>
    /// Whether the list holds this very card, not one equal to it.
    /// </summary>
    public static bool ContainsRef(this List<Card> a_cards, Card a_card)
    {
        return a_cards.Exists(a_other => ReferenceEquals(a_other, a_card));
    }

    public static IEnumerable<Card> Resolve(this IEnumerable<CardLink> a_links)
    {
        foreach (CardLink link in a_links)
        {
            yield return link.Resolve();
        }
    }
}
