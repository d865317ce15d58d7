using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the table's containers: the default deck of each card type, the discard pile, the
/// encounter, and the offscreen container that new cards are made in.
/// </summary>
public class DeckManager : MonoBehaviour
{
    [Serializable]
    public class DefaultContainer
    {
        public CardType Type;
        public CardContainer Container;
    }

    private static DeckManager m_instance;
    public static DeckManager Instance { get { return m_instance; } }

    [SerializeField]
    private CardContainer m_offscreenContainer;
    [SerializeField]
    private CardContainer m_discardContainer;
    [SerializeField]
    private CardContainer m_encounterContainer;
    [SerializeField]
    private CardContainer m_mapDeck;
    [SerializeField]
    private CardContainer m_wheelSpinContainer;
    [SerializeField]
    private CardContainer m_combatIntroContainer;
    [SerializeField]
    private CardContainer m_friendlyContainer;
    [SerializeField]
    private CardContainer m_enemyContainer;
    [SerializeField]
    private CardContainer m_displayContainer;
    [SerializeField]
    private CardContainer m_startingDeck;
    [SerializeField]
    private StatHand m_statHand;
    [SerializeField]
    private List<CardContainer> m_tableDecks = new List<CardContainer>();
    [SerializeField]
    private List<DefaultContainer> m_defaultContainers = new List<DefaultContainer>();
    [SerializeField]
    private CardContainer m_trialBossDeck;

    public CardContainer OffscreenContainer
    {
        get { return m_offscreenContainer; }
    }

    public CardContainer DiscardContainer
    {
        get { return m_discardContainer; }
    }

    public CardContainer EncounterContainer
    {
        get { return m_encounterContainer; }
    }

    /// <summary>
    /// The deck the map's hidden cards lie on.
    /// </summary>
    public CardContainer MapDeck
    {
        get { return m_mapDeck; }
    }

    /// <summary>
    /// Where the encounter's cards lie while its combat begins.
    /// </summary>
    public CardContainer CombatIntroContainer
    {
        get { return m_combatIntroContainer; }
    }

    public CardContainer FriendlyContainer
    {
        get { return m_friendlyContainer; }
    }

    public CardContainer EnemyContainer
    {
        get { return m_enemyContainer; }
    }

    public CardContainer DisplayContainer
    {
        get { return m_displayContainer; }
    }

    /// <summary>
    /// The deck a new attempt starts with.
    /// </summary>
    public CardContainer StartingDeck
    {
        get { return m_startingDeck; }
    }

    public StatHand StatHand
    {
        get { return m_statHand; }
    }

    public void HideDecksAndSpreads(bool a_hide)
    {
        foreach (CardContainer deck in m_tableDecks)
        {
            deck.gameObject.SetActive(!a_hide);
        }
    }

    /// <summary>
    /// Hides or shows the player's hand, at once if a_instant; nothing animates here.
    /// </summary>
    public void HidePlayerHand(bool a_hide, bool a_instant)
    {
        m_statHand.ShowHand(!a_hide);
    }

    /// <summary>
    /// The spawner cards in the container go back to their decks.
    /// </summary>
    public void ReturnSpawnerCards(CardContainer a_container)
    {
        foreach (Card card in a_container.Cards.ToArray())
        {
            if (card is SpawnerCard)
            {
                Card.Deal(card, GetDefaultContainer(card.CardType));
            }
        }
    }

    public CardContainer WheelSpinContainer
    {
        get { return m_wheelSpinContainer; }
    }

    /// <summary>
    /// The decks that a new dungeon empties.
    /// </summary>
    public IEnumerable<CardContainer> TableDecks
    {
        get { return m_tableDecks; }
    }

    /// <summary>
    /// Where the cards of a trial's boss and its support are made.
    /// </summary>
    public CardContainer TrialBossDeck
    {
        get { return m_trialBossDeck; }
    }

    public CardContainer GetDefaultContainer(CardType a_type)
    {
        DefaultContainer found = m_defaultContainers.Find(a_default => a_default.Type == a_type);
        return found != null ? found.Container : null;
    }

    public bool IsDiscardContainer(CardContainer a_container)
    {
        return a_container == m_discardContainer;
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
