using System;
using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

/// <summary>
/// The player of a run: the stats that encounters change, each on a child object of its own, and
/// the companion card that travels with the player.
/// </summary>
public class Player : MonoBehaviour
{
    private static Player m_instance;
    public static Player Instance { get { return m_instance; } }

    [SerializeField]
    private CompanionCard m_companionCard;
    [SerializeField]
    private float m_startingHealth = 10f;

    private IntStat m_gold;
    private IntStat m_food;
    private IntStat m_fame;
    private FloatStat m_health;
    private ModifiableFloatStat m_maxHealth;
    private Dictionary<DefenceType, ModifiableFloatStat> m_defences = new Dictionary<DefenceType, ModifiableFloatStat>();
    private InventoryData m_inventoryData = new InventoryData();

    public IntStat Gold
    {
        get { return m_gold; }
    }

    public IntStat Food
    {
        get { return m_food; }
    }

    public IntStat Fame
    {
        get { return m_fame; }
    }

    public FloatStat Health
    {
        get { return m_health; }
    }

    public ModifiableFloatStat MaxHealth
    {
        get { return m_maxHealth; }
    }

    public CompanionCard CompanionCard
    {
        get { return m_companionCard; }
    }

    public InventoryData InventoryData
    {
        get { return m_inventoryData; }
    }

    public PlayerDeathType DeathType { get; private set; }

    public PlayerEndRunType EndRunType { get; private set; }

    /// <summary>
    /// The score of the run being played.
    /// </summary>
    public ScoreData RunScore { get; private set; }

    /// <summary>
    /// Adds a score for a_id to the run, scaled by the challenge's multipliers for the category
    /// when a_applyMultipliers is set, then calls back. a_source is what gave it.
    /// </summary>
    public void AddScore(ScoreCategoryEnum a_category, string a_id, int a_value, bool a_applyMultipliers, IStatModSource a_source, Action a_callback)
    {
        if (a_applyMultipliers && Challenge.Instance != null)
        {
            a_value = Mathf.RoundToInt(a_value * Challenge.Instance.GetScoreMultiplier(a_category));
        }
        RunScore.Scores.Add(new ScoreData.Entry { Category = (int)a_category, Id = a_id, Value = a_value });
        a_callback();
    }

    /// <summary>
    /// The player's deck.
    /// </summary>
    public CardSet DeckCardSet { get; private set; }

    /// <summary>
    /// In combat the stats queue their changes, to show them once it is over.
    /// </summary>
    public void SetStatsCombatMode(bool a_combat)
    {
        StatMode mode = a_combat ? StatMode.Queue : StatMode.Direct;
        m_gold.SetMode(mode);
        m_food.SetMode(mode);
        m_fame.SetMode(mode);
        m_health.SetMode(mode);
        m_maxHealth.SetMode(mode);
        foreach (ModifiableFloatStat defence in m_defences.Values)
        {
            defence.SetMode(mode);
        }
    }

    /// <summary>
    /// Applies each stat's queued changes in turn, then calls back.
    /// </summary>
    public void ApplyQueuedStats(Action a_callback)
    {
        List<Action<Action>> queues = new List<Action<Action>> { m_gold.ApplyQueue, m_food.ApplyQueue, m_fame.ApplyQueue, m_health.ApplyQueue, m_maxHealth.ApplyQueue };
        foreach (ModifiableFloatStat defence in m_defences.Values)
        {
            queues.Add(defence.ApplyQueue);
        }
        Action next = a_callback;
        for (int i = queues.Count - 1; i >= 0; --i)
        {
            Action<Action> queue = queues[i];
            Action after = next;
            next = () => queue(after);
        }
        next();
    }

    public void ClearInventory()
    {
        m_inventoryData = new InventoryData();
    }

    /// <summary>
    /// Starts a run: no gold, food or fame, and full health at the starting health.
    /// </summary>
    public void Init()
    {
        DeathType = PlayerDeathType.None;
        EndRunType = PlayerEndRunType.Challenge;
        Challenge challenge = Challenge.Instance;
        RunScore = new ScoreData { ChallengeCard = challenge != null && challenge.Card != null ? challenge.Id : null, CompanionCard = m_companionCard != null ? m_companionCard.CardData.Id : null, CompanionType = m_companionCard != null ? (int)m_companionCard.CompanionTypeMask : 0 };
        m_gold.Set(0, null, null);
        m_food.Set(0, null, null);
        m_fame.Set(0, null, null);
        m_maxHealth.Init(m_startingHealth);
        m_health.Set(m_startingHealth, null, null);
    }

    /// <summary>
    /// Ends the run if the player can go no further: out of health from wounds, out of food from
    /// starvation, and always in combat or by forfeit. a_callback runs once it has ended; whether
    /// it did.
    /// </summary>
    public bool TryEndRun(PlayerDeathType a_type, Action a_callback)
    {
        bool end = a_type == PlayerDeathType.Wounds ? m_health.Get() <= 0f : a_type == PlayerDeathType.Starvation ? m_food.Get() <= 0 : a_type != PlayerDeathType.None;
        if (end)
        {
            DeathType = a_type;
            EndRunType = a_type == PlayerDeathType.Forfeit ? PlayerEndRunType.Forfeit : PlayerEndRunType.Death;
            a_callback();
        }
        return end;
    }

    /// <summary>
    /// The player's character in the level.
    /// </summary>
    public PlayerController PlayerController
    {
        get { return PlayerController.Instance; }
    }

    public ModifiableFloatStat GetDefenceStat(DefenceType a_type)
    {
        return m_defences[a_type];
    }

    private void Awake()
    {
        m_instance = this;
        DeckCardSet = new CardSet();
        RunScore = new ScoreData();
        m_gold = NamedStat.Add<NamedIntStat>(transform, "Gold");
        m_food = NamedStat.Add<NamedIntStat>(transform, "Food");
        m_fame = NamedStat.Add<NamedIntStat>(transform, "Fame");
        m_health = NamedStat.Add<NamedFloatStat>(transform, "Health");
        m_maxHealth = NamedStat.Add<NamedModifiableFloatStat>(transform, "MaxHealth");
        foreach (DefenceType type in Enum.GetValues(typeof(DefenceType)))
        {
            m_defences[type] = NamedStat.Add<NamedModifiableFloatStat>(transform, "Defence" + type);
        }
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
