using UnityEngine;

/// <summary>
/// What drives an enemy in combat: its power in its team's numbers, and how it fights.
/// </summary>
public class AIController : Controller
{
    [SerializeField]
    private float m_aiPower = 1f;
    [SerializeField]
    private AIMode m_mode = AIMode.Melee;
    [SerializeField]
    private bool m_politeCombat;
    [SerializeField]
    private bool m_canBlock;

    public float AIPower
    {
        get { return m_aiPower; }
    }

    public AIMode Mode
    {
        get { return m_mode; }
    }

    /// <summary>
    /// A polite AI waits its turn to attack.
    /// </summary>
    public bool PoliteCombat
    {
        get { return m_politeCombat; }
    }

    public bool CanBlock
    {
        get { return m_canBlock; }
    }
}
