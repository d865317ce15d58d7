using System;
using UnityEngine;

/// <summary>
/// A reference to a card, as a task's agent or a list of cards to deal.
/// </summary>
[Serializable]
public class CardLink
{
    [SerializeField]
    private Card m_card;

    public CardLink(Card a_card)
    {
        m_card = a_card;
    }

    public bool IsNull
    {
        get { return m_card == null; }
    }

    public Card Resolve()
    {
        return m_card;
    }

    public override string ToString()
    {
        return IsNull ? "None" : m_card.name;
    }
}
