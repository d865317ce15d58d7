using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clears the card table at the end of a run: every card of its containers is discarded, then it
/// calls back.
/// </summary>
public class CardTableDiscard : MonoBehaviour
{
    [SerializeField]
    private List<CardContainer> m_containers = new List<CardContainer>();

    public void Execute(Action a_callback)
    {
        List<Card> cards = new List<Card>();
        foreach (CardContainer container in m_containers)
        {
            cards.AddRange(container.Cards);
        }
        Card.Discard(new CardBatchDeal.Data { Cards = cards, Callback = a_data => a_callback() });
    }
}
