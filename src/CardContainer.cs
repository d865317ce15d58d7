using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A place on the table that holds cards, such as a deck or a hand, laid out by its layout. A card
/// dealt to it joins its cards at once and flies to its place over the deal's duration; until the
/// flights end the container is transitioning. It tells when one of its cards is hovered, and when a
/// card joins or leaves it.
/// </summary>
public class CardContainer : MonoBehaviour
{
    public delegate void CardHoveredDelegate(CardContainer a_container, Card a_card, bool a_hovered);

    /// <summary>
    /// A card's move into its place in a layout.
    /// </summary>
    public class ArrangeData
    {
        public Card Card;
        public List<Card> Cards;
        public Transform Parent;
        public CardContainerLayout Layout;
        public float Duration;
    }

    public event CardHoveredDelegate OnCardHoveredEvent;
    public event Action<Card> OnCardAddedEvent;
    public event Action<Card> OnCardRemovedEvent;

    [SerializeField]
    protected List<Card> m_cards = new List<Card>();
    [SerializeField]
    private float m_dealDuration = 0.5f;
    [SerializeField]
    private CardContainerLayout m_layout;
    [SerializeField]
    protected Model m_model;

    private int m_arriving;

    public List<Card> Cards
    {
        get { return m_cards; }
    }

    public Card TopCard
    {
        get { return m_cards.Count > 0 ? m_cards[m_cards.Count - 1] : null; }
    }

    public float DealDuration
    {
        get { return m_dealDuration; }
    }

    /// <summary>
    /// Where its cards lie: the one set, else the container's own.
    /// </summary>
    public CardContainerLayout Layout
    {
        get
        {
            if (m_layout == null)
            {
                m_layout = GetComponent<CardContainerLayout>() ?? gameObject.AddComponent<CardContainerLayout>();
            }
            return m_layout;
        }
    }

    /// <summary>
    /// What the selection hovers to reach the container, on its own object.
    /// </summary>
    public UISelectable Selectable
    {
        get { return GetComponent<UISelectable>(); }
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
            Release(card);
            Destroy(card.gameObject);
        }
    }

    public virtual Vector3 GetCardPosition(Card a_card, List<Card> a_cards, int a_index)
    {
        return Layout.GetPosition(a_card, a_cards, a_index);
    }

    public virtual Quaternion GetCardRotation(Card a_card, List<Card> a_cards, int a_index)
    {
        return Layout.GetRotation(a_card, a_cards, a_index);
    }

    public virtual Vector3 GetCardScale(Card a_card, List<Card> a_cards)
    {
        return Layout.GetScale(a_card, a_cards);
    }

    /// <summary>
    /// Puts every card in its place at once.
    /// </summary>
    public void RepositionCards()
    {
        RepositionCards(m_cards, 0f, 0f, null);
    }

    /// <summary>
    /// Puts the given cards, or all when null, in their places at once.
    /// </summary>
    public void RepositionCards(List<Card> a_cards)
    {
        RepositionCards(a_cards ?? m_cards, 0f, 0f, null);
    }

    /// <summary>
    /// Flies every card to its place over a_duration after a_delay.
    /// </summary>
    public void RepositionCards(float a_duration, float a_delay)
    {
        RepositionCards(m_cards, a_duration, a_delay, null);
    }

    /// <summary>
    /// Discards every card it holds; the batch, or null when it holds none.
    /// </summary>
    public CardBatchDeal DiscardAll(Action<CardBatchDeal.Data> a_callback)
    {
        return m_cards.Count == 0 ? null : Card.Discard(new CardBatchDeal.Data { Cards = new List<Card>(m_cards), Callback = a_callback });
    }

    /// <summary>
    /// Puts a card at its place in a layout under a parent, over the data's duration, whatever
    /// container holds it.
    /// </summary>
    public static void ArrangeCard(ArrangeData a_data)
    {
        int index = a_data.Cards.IndexOf(a_data.Card);
        a_data.Card.transform.parent = a_data.Parent;
        MotionTarget motion = new MotionTarget(a_data.Card.transform, a_data.Layout.GetPosition(a_data.Card, a_data.Cards, index), a_data.Layout.GetRotation(a_data.Card, a_data.Cards, index), a_data.Layout.GetScale(a_data.Card, a_data.Cards), null);
        if (a_data.Duration > 0f)
        {
            a_data.Card.StartCoroutine(Step(motion, a_data.Duration));
        }
        else
        {
            motion.Step(1f);
        }
    }

    private static IEnumerator Step(MotionTarget a_motion, float a_duration)
    {
        for (float elapsed = 0f; elapsed < a_duration; elapsed += Time.deltaTime)
        {
            a_motion.Step(elapsed / a_duration);
            yield return null;
        }
        a_motion.Step(1f);
    }

    /// <summary>
    /// Flies the given cards of this container to their places over a_duration after a_delay,
    /// along a_flightPath if one is given.
    /// </summary>
    public void RepositionCards(List<Card> a_cards, float a_duration, float a_delay, FlightPath a_flightPath)
    {
        foreach (Card card in a_cards)
        {
            if (m_cards.Contains(card))
            {
                Move(card, a_duration, a_delay, a_flightPath, null);
            }
        }
    }

    protected virtual void Awake()
    {
        foreach (Card card in m_cards)
        {
            card.Container = this;
            Watch(card, true);
        }
    }

    protected virtual void OnAcquireCard(Card a_card, int a_index)
    {
    }

    protected virtual void OnCardArrived(MotionTarget a_motionTarget, ArrangeData a_arrangeData)
    {
        a_arrangeData.Card.Darkened = CheckDarken(a_arrangeData.Card);
    }

    protected virtual void OnCardReleased(Card a_card)
    {
    }

    protected virtual void OnCardRemoved(Card a_card)
    {
    }

    /// <summary>
    /// Whether the card is shown darkened here.
    /// </summary>
    protected virtual bool CheckDarken(Card a_card)
    {
        return false;
    }

    internal void Receive(Card a_card, float a_duration, Action<Card, CardContainer> a_callback)
    {
        if (a_card.Container != null)
        {
            a_card.Container.Release(a_card);
        }
        a_card.Container = this;
        m_cards.Add(a_card);
        Watch(a_card, true);
        a_card.transform.parent = Layout.transform;
        OnAcquireCard(a_card, m_cards.Count - 1);
        if (OnCardAddedEvent != null)
        {
            OnCardAddedEvent(a_card);
        }
        Move(a_card, a_duration, 0f, null, a_callback);
    }

    internal void Release(Card a_card)
    {
        if (!m_cards.Remove(a_card))
        {
            return;
        }
        Watch(a_card, false);
        if (a_card.Container == this)
        {
            a_card.Container = null;
        }
        OnCardReleased(a_card);
        OnCardRemoved(a_card);
        if (OnCardRemovedEvent != null)
        {
            OnCardRemovedEvent(a_card);
        }
    }

    private void Watch(Card a_card, bool a_watch)
    {
        UISelectable selectable = a_card.Selectable;
        if (selectable != null)
        {
            selectable.OnHoverEvent -= OnCardHovered;
            if (a_watch)
            {
                selectable.OnHoverEvent += OnCardHovered;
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

    private void Move(Card a_card, float a_duration, float a_delay, FlightPath a_flightPath, Action<Card, CardContainer> a_callback)
    {
        int index = m_cards.IndexOf(a_card);
        MotionTarget motion = new MotionTarget(a_card.transform, GetCardPosition(a_card, m_cards, index), GetCardRotation(a_card, m_cards, index), GetCardScale(a_card, m_cards), a_flightPath);
        ArrangeData arrange = new ArrangeData { Card = a_card, Cards = m_cards, Parent = Layout.transform, Layout = Layout, Duration = a_duration };
        if ((a_duration > 0f || a_delay > 0f) && gameObject.activeInHierarchy)
        {
            StartCoroutine(Fly(motion, arrange, a_delay, a_callback));
        }
        else
        {
            Arrive(motion, arrange, a_callback);
        }
    }

    private IEnumerator Fly(MotionTarget a_motion, ArrangeData a_arrange, float a_delay, Action<Card, CardContainer> a_callback)
    {
        ++m_arriving;
        if (a_delay > 0f)
        {
            yield return new WaitForSeconds(a_delay);
        }
        for (float elapsed = 0f; elapsed < a_arrange.Duration && a_arrange.Card != null; elapsed += Time.deltaTime)
        {
            a_motion.Step(elapsed / a_arrange.Duration);
            yield return null;
        }
        --m_arriving;
        Arrive(a_motion, a_arrange, a_callback);
    }

    private void Arrive(MotionTarget a_motion, ArrangeData a_arrange, Action<Card, CardContainer> a_callback)
    {
        if (a_arrange.Card != null && a_arrange.Card.Container == this)
        {
            a_motion.Step(1f);
            OnCardArrived(a_motion, a_arrange);
        }
        if (a_callback != null)
        {
            a_callback(a_arrange.Card, this);
        }
    }
}
