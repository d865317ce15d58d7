using UnityEngine;

/// <summary>
/// The card of a companion who travels with the player, with its own health and max health.
/// </summary>
public class CompanionCard : Card
{
    public class CompanionStats
    {
        public FloatStat Health;
        public ModifiableFloatStat MaxHealth;
    }

    [SerializeField]
    private int m_count = 1;
    [SerializeField]
    private CompanionType m_companionTypeMask = CompanionType.None;
    [SerializeField]
    private AIRef m_primaryAIRef;

    public CompanionType CompanionTypeMask
    {
        get { return m_companionTypeMask; }
    }

    /// <summary>
    /// The companion's AI type.
    /// </summary>
    public AIRef PrimaryAIRef
    {
        get { return m_primaryAIRef; }
    }

    private CompanionStats m_stats = new CompanionStats();

    /// <summary>
    /// How many companions the card brings.
    /// </summary>
    public int Count
    {
        get { return m_count; }
    }

    public CompanionStats Stats
    {
        get { return m_stats; }
    }

    private void Awake()
    {
        m_stats.Health = NamedStat.Add<NamedFloatStat>(transform, "CompanionHealth");
        m_stats.MaxHealth = NamedStat.Add<NamedModifiableFloatStat>(transform, "CompanionMaxHealth");
    }
}
