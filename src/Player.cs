using System;
using System.Collections.Generic;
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
