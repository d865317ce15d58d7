using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A place on the table that holds cards, such as a deck or a hand. A card dealt to it joins its
/// cards at once and arrives after the deal's duration; until then the container is transitioning.
/// It tells when one of its cards is hovered.
/// </summary>
public class CardContainer : MonoBehaviour
{
    public delegate void CardHoveredDelegate(CardContainer a_container, Card a_card, bool a_hovered);

    public event CardHoveredDelegate OnCardHoveredEvent;

    [SerializeField]
    protected List<Card> m_cards = new List<Card>();
    [SerializeField]
    private float m_dealDuration = 0.5f;

    private int m_arriving;

    public List<Card> Cards
    {
        get { return m_cards; }
    }

    public float DealDuration
    {
        get { return m_dealDuration; }
    }

    public bool IsTransitioning()
    {
        return m_arriving > 0;
    }

    /// <summary>
    /// Destroys every card it holds.
    /// </summary>
    public void Clear()
    {
        foreach (Card card in m_cards.ToArray())
        {
            card.Container = null;
            Destroy(card.gameObject);
        }
        m_cards.Clear();
    }

    internal void Receive(Card a_card, float a_duration, Action<Card, CardContainer> a_callback)
    {
        if (a_card.Container != null)
        {
            a_card.Container.Release(a_card);
        }
        a_card.Container = this;
        m_cards.Add(a_card);
        if (a_card.Selectable != null)
        {
            a_card.Selectable.OnHoverEvent += OnCardHovered;
        }
        a_card.transform.parent = transform;
        if (a_duration > 0f && gameObject.activeInHierarchy)
        {
            StartCoroutine(Arrive(a_card, a_duration, a_callback));
        }
        else
        {
            Arrived(a_card, a_callback);
        }
    }

    internal void Release(Card a_card)
    {
        m_cards.Remove(a_card);
        if (a_card.Selectable != null)
        {
            a_card.Selectable.OnHoverEvent -= OnCardHovered;
        }
        if (a_card.Container == this)
        {
            a_card.Container = null;
        }
    }

    private void Awake()
    {
        foreach (Card card in m_cards)
        {
            card.Container = this;
            if (card.Selectable != null)
            {
                card.Selectable.OnHoverEvent += OnCardHovered;
            }
        }
    }

    private void OnCardHovered(UISelectable a_selectable, bool a_hovered)
    {
        if (OnCardHoveredEvent != null)
        {
            OnCardHoveredEvent(this, a_selectable.GetComponent<Card>(), a_hovered);
        }
    }

    private IEnumerator Arrive(Card a_card, float a_duration, Action<Card, CardContainer> a_callback)
    {
        ++m_arriving;
        yield return new WaitForSeconds(a_duration);
        --m_arriving;
        Arrived(a_card, a_callback);
    }

    private void Arrived(Card a_card, Action<Card, CardContainer> a_callback)
    {
        if (a_card != null && a_card.Container == this)
        {
            a_card.transform.localPosition = Vector3.zero;
        }
        if (a_callback != null)
        {
            a_callback(a_card, this);
        }
    }
}
