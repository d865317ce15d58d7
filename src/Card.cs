using System;
using System.Collections.Generic;
using Fentera.Data;
using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// A card of the game. A card is made from its prefab into a container, then dealt from container to
/// container, arriving after the deal's duration; a discard deals it to the discard pile, and a
/// banish takes it out of the game.
/// </summary>
public class Card : MonoBehaviour, IPurchasable
{
    public class DealData
    {
        public Card Card;
        public CardContainer ToContainer;
        public Action<Card, CardContainer> Callback;
    }

    [Serializable]
    public class CardTrait
    {
        public Trait Trait;
        public TraitResource Resource;
    }

    public event Action<Card, IStringLibraryReader> OnTitleSet;

    [SerializeField]
    private string m_id = string.Empty;
    [SerializeField]
    private CardType m_cardType = CardType.Gain;
    [SerializeField]
    private StringLink m_title = new StringLink();
    [SerializeField]
    private CardTemplate m_cardTemplate;
    [SerializeField]
    private List<CardTrait> m_traits = new List<CardTrait>();
    [SerializeField]
    private TokenAppearance m_tokenAppearance;
    [SerializeField]
    private TokenAppearance m_shardAppearance;
    [SerializeField]
    private CardRarity m_rarity = CardRarity.Common;
    [SerializeField]
    private float m_goldValue;
    [SerializeField]
    private ScoreCategoryEnum m_pointsCategory = ScoreCategoryEnum.Generic;
    [SerializeField]
    private int m_scoreValue;

    /// <summary>
    /// The cards made by Create that are still in play, found by their instance ids.
    /// </summary>
    private static readonly List<Card> s_instances = new List<Card>();

    private CardData m_cardData;
    private CardContainer m_container;
    private IStringLibraryReader m_overrideTitle;
    private CardActivationConfig m_activationConfig;

    /// <summary>
    /// The card's id, which its copies share, and the id of this copy.
    /// </summary>
    public CardData CardData
    {
        get
        {
            if (m_cardData == null)
            {
                m_cardData = new CardData { Id = m_id, InstanceId = Guid.NewGuid().ToString("N") };
            }
            return m_cardData;
        }
    }

    /// <summary>
    /// Whether its container shows it darkened.
    /// </summary>
    public bool Darkened { get; set; }

    /// <summary>
    /// Whether its highlight is up.
    /// </summary>
    public bool Highlighted { get; private set; }

    public CardType CardType
    {
        get { return m_cardType; }
    }

    public CardRarity Rarity
    {
        get { return m_rarity; }
    }

    /// <summary>
    /// The points the card scores: the modified value in its data once one is set, else its own.
    /// </summary>
    public int ScoreValue
    {
        get { return CardData.ModifiedScoreValue ?? m_scoreValue; }
    }

    /// <summary>
    /// The points the card scores before any modification.
    /// </summary>
    public int OriginalScoreValue
    {
        get { return m_scoreValue; }
    }

    /// <summary>
    /// The override title while one is set, else the card's own.
    /// </summary>
    public IStringLibraryReader Title
    {
        get { return m_overrideTitle ?? m_title; }
    }

    public CardTemplate CardTemplate
    {
        get { return m_cardTemplate; }
    }

    /// <summary>
    /// What the selection hovers to reach the card, on the card's own object.
    /// </summary>
    public UISelectable Selectable
    {
        get { return GetComponent<UISelectable>(); }
    }

    public CardContainer Container
    {
        get { return m_container; }
        internal set { m_container = value; }
    }

    /// <summary>
    /// The type of the settings that the card's activation takes.
    /// </summary>
    public virtual Type ActivationConfigType
    {
        get { return typeof(CardActivationConfig); }
    }

    public CardActivationConfig ActivationConfig
    {
        get { return m_activationConfig; }
    }

    public static Card Create(Card a_prefab, CardContainer a_container)
    {
        return Create(a_prefab, a_container, false);
    }

    /// <summary>
    /// A copy of the prefab dealt into the container, arriving at once when a_instant is set. The
    /// profile sees the card.
    /// </summary>
    public static Card Create(Card a_prefab, CardContainer a_container, bool a_instant)
    {
        Card card = Instantiate(a_prefab);
        card.name = a_prefab.name;
        s_instances.Add(card);
        if (ProfileManager.Instance != null && ProfileManager.Instance.Profile != null && !IsSeen(card, ProfileManager.Instance.Profile))
        {
            ProfileManager.Instance.Profile.SeenCards.Add(card.CardData.Id);
        }
        a_container.Receive(card, a_instant ? 0f : a_container.DealDuration, null);
        return card;
    }

    /// <summary>
    /// The saved card made again from its prefab, keeping its saved instance.
    /// </summary>
    public static Card Create(CardData a_data, CardContainer a_container, bool a_instant)
    {
        Card card = Create(CardManager.Instance.GetCardById(a_data.Id), a_container, a_instant);
        card.m_cardData = new CardData(a_data);
        return card;
    }

    public static void Deal(Card a_card, CardContainer a_container)
    {
        Deal(a_card, a_container, null);
    }

    public static void Deal(Card a_card, CardContainer a_container, Action<Card, CardContainer> a_callback)
    {
        Deal(a_card, a_container, a_container.DealDuration, a_callback);
    }

    public static void Deal(Card a_card, CardContainer a_container, float a_duration, Action<Card, CardContainer> a_callback)
    {
        a_container.Receive(a_card, a_duration, a_callback);
    }

    public static void Deal(DealData a_data)
    {
        Deal(a_data.Card, a_data.ToContainer, a_data.Callback);
    }

    /// <summary>
    /// Deals the card to the discard pile.
    /// </summary>
    public static void Discard(Card a_card)
    {
        Discard(a_card, DeckManager.Instance.DiscardContainer, null);
    }

    public static void Discard(Card a_card, CardContainer a_container, Action<Card, CardContainer> a_callback)
    {
        Deal(a_card, a_container, a_callback);
    }

    /// <summary>
    /// Takes the card out of its container and out of the game, then calls back with no container.
    /// </summary>
    public static void Banish(DealData a_data)
    {
        Card card = a_data.Card;
        if (card.m_container != null)
        {
            card.m_container.Release(card);
        }
        Destroy(card.gameObject);
        if (a_data.Callback != null)
        {
            a_data.Callback(card, null);
        }
    }

    /// <summary>
    /// Plays the card: it is dealt to the encounter with its settings, and a_callback runs once it
    /// has arrived.
    /// </summary>
    public static void Activate(Card a_card, CardActivationConfig a_config, ITaskSystem a_owner, Action<Card> a_callback)
    {
        a_card.m_activationConfig = a_config;
        Deal(a_card, DeckManager.Instance.EncounterContainer, (a_activated, a_container) =>
        {
            if (a_callback != null)
            {
                a_callback(a_activated);
            }
        });
    }

    /// <summary>
    /// Gives the card another rarity, popping its highlight if a_highlight is set, then calls back.
    /// </summary>
    public static void OverrideRarity(Card a_card, CardRarity a_rarity, bool a_highlight, Action<Card> a_callback)
    {
        a_card.m_rarity = a_rarity;
        if (a_highlight)
        {
            a_card.PopHighlight(true);
        }
        if (a_callback != null)
        {
            a_callback(a_card);
        }
    }

    public static Card GetCardInstanceByInstanceId(string a_instanceId)
    {
        return s_instances.Find(a_card => a_card != null && a_card.CardData.InstanceId == a_instanceId);
    }

    /// <summary>
    /// Discards the batch's cards and calls back once the last has arrived.
    /// </summary>
    public static CardBatchDeal Discard(CardBatchDeal.Data a_data)
    {
        CardBatchDeal batch = new CardBatchDeal(a_data);
        foreach (Card card in a_data.Cards)
        {
            Discard(card, DeckManager.Instance.DiscardContainer, (a_card, a_container) => batch.Arrived());
        }
        batch.Arrived(0);
        return batch;
    }

    public static bool IsSeen(Card a_card, ProfileData a_profile)
    {
        return a_profile.SeenCards.Contains(a_card.CardData.Id);
    }

    public static bool CardHasTraitCategory(Card a_card, Trait a_trait)
    {
        return a_card.m_traits.Exists(a_cardTrait => a_cardTrait.Trait == a_trait);
    }

    public void SetOverrideTitle(StringLink a_title)
    {
        m_overrideTitle = a_title;
        if (OnTitleSet != null)
        {
            OnTitleSet(this, Title);
        }
    }

    /// <summary>
    /// Writes the values that the card's trait texts show into the card's blackboard.
    /// </summary>
    public void UpdateTraitBBFields()
    {
        Blackboard blackboard = GetComponent<Blackboard>();
        if (blackboard == null)
        {
            return;
        }
        foreach (CardTrait trait in m_traits)
        {
            if (trait.Resource != null)
            {
                blackboard.SetValue(trait.Resource.Key, trait.Resource.Value);
            }
        }
    }

    /// <summary>
    /// Calls back once the player no longer holds the card; nothing here holds one.
    /// </summary>
    public void ReleaseFromPlayer(CardContainer a_container, Action<Card> a_callback)
    {
        a_callback(this);
    }

    /// <summary>
    /// What is saved of the card.
    /// </summary>
    public virtual CardData Save()
    {
        return new CardData(CardData);
    }

    /// <summary>
    /// Sends the card back to its deck.
    /// </summary>
    public void Back()
    {
        Deal(this, DeckManager.Instance.GetDefaultContainer(CardType));
    }

    /// <summary>
    /// Plays the card's effect of that name on its model.
    /// </summary>
    public void TriggerEffect(string a_name)
    {
        if (m_cardTemplate != null && m_cardTemplate.AnimatedProp != null)
        {
            m_cardTemplate.AnimatedProp.TriggerEffect(a_name);
        }
    }

    public void PopHighlight(bool a_on)
    {
        Highlighted = a_on;
    }

    public TokenAppearance GetTokenAppearance()
    {
        return m_tokenAppearance;
    }

    public TokenAppearance GetShardAppearance()
    {
        return m_shardAppearance;
    }

    /// <summary>
    /// What the card is worth in the shop's currency: its gold value, or its score in points.
    /// </summary>
    public float Value(ShopState.ShopCurrency a_currency)
    {
        return a_currency == ShopState.ShopCurrency.Gold ? m_goldValue : ScoreValue;
    }

    /// <summary>
    /// Gold is the player's; points are the run's score in the card's category.
    /// </summary>
    public IStat<int> Stat(ShopState.ShopCurrency a_currency)
    {
        if (a_currency == ShopState.ShopCurrency.Gold)
        {
            return Player.Instance.Gold;
        }
        return new PlayerPointsStat(m_pointsCategory);
    }

    private void Start()
    {
        if (m_cardTemplate != null)
        {
            m_cardTemplate.SetCard(this);
        }
    }

    private void OnDestroy()
    {
        s_instances.Remove(this);
        if (m_cardTemplate != null)
        {
            m_cardTemplate.Free(this);
        }
        if (m_container != null)
        {
            m_container.Release(this);
        }
    }
}
