using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

/// <summary>
/// The challenge being played: its card, how it is going, the profile's record of it, the player's
/// deck for it and its dungeon.
/// </summary>
public class Challenge : MonoBehaviour
{
    public enum StatusType
    {
        Fail,
        Success,
        SuccessToken
    }

    /// <summary>
    /// The cards the player brings.
    /// </summary>
    public class DeckData
    {
        public List<CardData> CompanionCardData = new List<CardData>();
    }

    private static Challenge m_instance;
    public static Challenge Instance { get { return m_instance; } }

    [SerializeField]
    private bool m_isScored = false;
    [SerializeField]
    private ChallengeCard m_card;
    [SerializeField]
    private Dungeon m_dungeon = new Dungeon();

    private readonly DeckData m_playerDeckData = new DeckData();
    private readonly ShopData m_shopData = new ShopData();
    private ChallengeData m_data;

    /// <summary>
    /// The card of the challenge.
    /// </summary>
    public ChallengeCard Card
    {
        get { return m_card; }
        set
        {
            m_card = value;
            m_data = null;
        }
    }

    public ChallengeCard ChallengeCard
    {
        get { return m_card; }
    }

    public string Id
    {
        get { return m_card.CardData.Id; }
    }

    /// <summary>
    /// A scored challenge is played for points rather than against the clock.
    /// </summary>
    public bool IsScored
    {
        get { return m_isScored; }
    }

    public StatusType Status { get; set; }

    /// <summary>
    /// Whether the challenge's gold token is won.
    /// </summary>
    public bool WinGoldToken { get; set; }

    /// <summary>
    /// The environment the challenge's levels are played in.
    /// </summary>
    public Fentera.EnvironmentalStates.EnvironmentStateType EnvironmentStateType { get; set; }

    public float ScoreMultiplierGlobal { get; set; } = 1f;
    public float ScoreMultiplierTrials { get; set; } = 1f;
    public float ScoreMultiplierEquipment { get; set; } = 1f;
    public float ScoreMultiplierBlessings { get; set; } = 1f;
    public float ScoreMultiplierCurses { get; set; } = 1f;
    public float ScoreMultiplierAdventures { get; set; } = 1f;

    /// <summary>
    /// What a score of a_category is multiplied by: the global multiplier times the category's own.
    /// </summary>
    public float GetScoreMultiplier(ScoreCategoryEnum a_category)
    {
        switch (a_category)
        {
            case ScoreCategoryEnum.Trials:
                return ScoreMultiplierGlobal * ScoreMultiplierTrials;
            case ScoreCategoryEnum.Equipment:
                return ScoreMultiplierGlobal * ScoreMultiplierEquipment;
            case ScoreCategoryEnum.Blessings:
                return ScoreMultiplierGlobal * ScoreMultiplierBlessings;
            case ScoreCategoryEnum.Curses:
                return ScoreMultiplierGlobal * ScoreMultiplierCurses;
            case ScoreCategoryEnum.Adventures:
                return ScoreMultiplierGlobal * ScoreMultiplierAdventures;
            default:
                return ScoreMultiplierGlobal;
        }
    }

    /// <summary>
    /// The profile's record of the challenge, started on first use.
    /// </summary>
    public ChallengeData Data
    {
        get
        {
            if (m_data == null)
            {
                m_data = ProfileManager.Instance.Profile.ChallengeData.Find(a_data => a_data.Id == Id) ?? new ChallengeData { Id = Id };
            }
            return m_data;
        }
    }

    public DeckData PlayerDeckData
    {
        get { return m_playerDeckData; }
    }

    public Dungeon Dungeon
    {
        get { return m_dungeon; }
    }

    /// <summary>
    /// What the shops of this challenge have traded.
    /// </summary>
    public ShopData ShopData
    {
        get { return m_shopData; }
    }

    /// <summary>
    /// Keeps the challenge's record in the profile and saves it.
    /// </summary>
    public static void SaveToProfile(Challenge a_challenge)
    {
        List<ChallengeData> records = ProfileManager.Instance.Profile.ChallengeData;
        if (!records.Contains(a_challenge.Data))
        {
            records.Add(a_challenge.Data);
        }
        ProfileManager.Instance.SaveAsync();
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
