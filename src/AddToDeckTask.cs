/*
 * Graph action that creates up to m_num cards one at a time and shows each in the card zoom view.
 * When the player confirms, the card is discarded or dealt to the default container for its type,
 * and then the next card is created. With m_random set, cards are picked among prefabs not yet
 * used, so none repeats; otherwise prefabs are taken in array order. The action ends as soon as no
 * further card can be picked.
 */
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Add to Deck")]
[Category("Card")]
public class AddToDeckTask : ActionTask, ICardHolder
{
    [SerializeField, HideInInspector]
    public CardLink[] m_cardPrefabs;

    [SerializeField, HideInInspector]
    public bool m_discard;

    [SerializeField, HideInInspector]
    public bool m_random;

    [SerializeField, HideInInspector]
    public int m_num = 1;

    /// <summary>
    /// Holds the resolved prefab cards already picked this run, not the created copies; it is
    /// cleared on every execute.
    /// </summary>
    private List<Card> m_usedCards = new List<Card>();

    protected override void OnExecute()
    {
        base.OnExecute();

        m_usedCards.Clear();
        CreateNextCard();
    }

    private void CreateNextCard()
    {
        Card card = null;

        if(m_usedCards.Count < m_num)
        {
            if(m_random)
            {
                var remainingCards = m_cardPrefabs.Resolve()
                                       .Where(c => !m_usedCards.ContainsRef(c))
                                       .ToList();

                // Once every prefab is used the pick stays null and the action ends early; e.g.
                // m_num 5 with three prefabs shows three cards.
                if(remainingCards.Any())
                {
                    int rndIdx = Random.Range(0, remainingCards.Count);

                    card = remainingCards[rndIdx];
                }
            }
            else
            {
                // The index equals how many cards are already made, so the first m_num entries are
                // used in order.
                card = m_cardPrefabs[m_usedCards.Count].Resolve();
            }
        }

        if(card != null)
        {
            m_usedCards.Add(card);

            var dm = DeckManager.Instance;

            var c = Card.Create(card, dm.OffscreenContainer, true);

            CardZoom.ZoomData zoomData = new CardZoom.ZoomData()
            {
                Card = c,
                ConfirmAction = OnUnzoom
            };
            
            UI3D.Instance.CardZoom.Zoom(zoomData);
        }
        else
        {
            EndAction();
        }
    }

    private void OnUnzoom(Card a_card)
    {
        if(m_discard)
        {
            Card.Discard(a_card);        
        }
        else
        {
            var container = DeckManager.Instance.GetDefaultContainer(a_card.CardType);
            Card.Deal(a_card, container);       
        }

        CreateNextCard();
    }

    public IEnumerable<Card> GetCards()
    {
        if (m_cardPrefabs != null)
        {
            for (int i = 0; i < m_cardPrefabs.Length; ++i)
            {
                var c = m_cardPrefabs[i].Resolve();
                if (c != null)
                {
                    yield return c;
                }
            }
        }
    }
}
