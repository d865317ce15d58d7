using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One way of building a deck: its title and description, the container of the deck it builds (its
/// source) with the limit of its cards and of each rarity. It tells when a card joins or leaves the
/// deck, and when one of the deck's cards is hovered.
/// </summary>
public class DeckBuilderMode : MonoBehaviour
{
    public event Action<DeckBuilderMode> OnCardCountChanged;
    public event Action<Card> OnBuildCardHoveredEvent;
    public event Action<Card> OnCardAddedToDeck;
    public event Action<Card> OnCardRemovedFromDeck;

    [SerializeField]
    private StringLink m_title = new StringLink();
    [SerializeField]
    private StringLink m_description = new StringLink();
    [SerializeField]
    private CardContainer m_source;
    [SerializeField]
    private int m_cardLimit;
    [SerializeField]
    private List<Dungeon.CardRarityRule> m_rarityRules = new List<Dungeon.CardRarityRule>();

    public IStringLibraryReader Title
    {
        get { return m_title; }
    }

    public IStringLibraryReader Description
    {
        get { return m_description; }
    }

    /// <summary>
    /// The cards of the deck being built.
    /// </summary>
    public List<Card> Source
    {
        get { return m_source.Cards; }
    }

    public int CardLimit
    {
        get { return m_cardLimit; }
    }

    /// <summary>
    /// The mode's rule for the rarity; without one, an empty rule of no rarity.
    /// </summary>
    public Dungeon.CardRarityRule GetRarityRule(CardRarity a_rarity)
    {
        return m_rarityRules.Find(a_rule => a_rule.Rarity == a_rarity);
    }

    /// <summary>
    /// How many of the cards are of the rule's rarity.
    /// </summary>
    public static int TallyRarityRequirements(List<Card> a_cards, Dungeon.CardRarityRule a_rule)
    {
        return a_cards.FindAll(a_card => a_card.Rarity == a_rule.Rarity).Count;
    }

    private void OnEnable()
    {
        m_source.OnCardHoveredEvent += OnSourceCardHovered;
        m_source.OnCardAddedEvent += OnSourceCardAdded;
        m_source.OnCardRemovedEvent += OnSourceCardRemoved;
    }

    private void OnDisable()
    {
        m_source.OnCardHoveredEvent -= OnSourceCardHovered;
        m_source.OnCardAddedEvent -= OnSourceCardAdded;
        m_source.OnCardRemovedEvent -= OnSourceCardRemoved;
    }

    /// <summary>
    /// The card while it is hovered, null once it is not.
    /// </summary>
    private void OnSourceCardHovered(CardContainer a_container, Card a_card, bool a_hovered)
    {
        if (OnBuildCardHoveredEvent != null)
        {
            OnBuildCardHoveredEvent(a_hovered ? a_card : null);
        }
    }

    private void OnSourceCardAdded(Card a_card)
    {
        if (OnCardAddedToDeck != null)
        {
            OnCardAddedToDeck(a_card);
        }
        OnCountChanged();
    }

    private void OnSourceCardRemoved(Card a_card)
    {
        if (OnCardRemovedFromDeck != null)
        {
            OnCardRemovedFromDeck(a_card);
        }
        OnCountChanged();
    }

    private void OnCountChanged()
    {
        if (OnCardCountChanged != null)
        {
            OnCardCountChanged(this);
        }
    }
}
