using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A creature that AI fight: the AI on it, the rings they stand in by distance (the inner one holds
/// AIAllowedInInnerCircle at most), and the two attack slots. Once the next attack time has come, a
/// free melee slot goes to the first melee AI of the inner ring, and a free ranged slot to the first
/// ranged AI of any ring.
/// </summary>
public class AITarget : MonoBehaviour
{
    [SerializeField]
    private int m_aiAllowedInInnerCircle = 2;

    private readonly List<AIController> m_ai = new List<AIController>();
    private readonly BetterList<AIController> m_meleeInner = new BetterList<AIController>();
    private readonly BetterList<AIController> m_meleeOuter = new BetterList<AIController>();
    private readonly BetterList<AIController> m_ranged = new BetterList<AIController>();
    private float m_nextAttackTime;

    public List<AIController> AI
    {
        get { return m_ai; }
    }

    public BetterList<AIController> MeleeInner
    {
        get { return m_meleeInner; }
    }

    public BetterList<AIController> MeleeOuter
    {
        get { return m_meleeOuter; }
    }

    public BetterList<AIController> Ranged
    {
        get { return m_ranged; }
    }

    public AIController MeleeAttacker { get; set; }

    public AIController RangedAttacker { get; set; }

    public AIController LastMeleeAttacker { get; set; }

    public AIController LastRangedAttacker { get; set; }

    /// <summary>
    /// The faction of the last attack made.
    /// </summary>
    public CreatureType LastBeatFaction { get; set; }

    public int AIAllowedInInnerCircle
    {
        get { return m_aiAllowedInInnerCircle; }
    }

    public Targetable Targetable
    {
        get { return GetComponent<Targetable>(); }
    }

    public void OnAIAdded(AIController a_ai)
    {
        Ring();
    }

    public void OnAIRemoved(AIController a_ai)
    {
        Ring();
    }

    /// <summary>
    /// The next attack may come a_addedTime from now.
    /// </summary>
    public void TriggerNextAttackTime(float a_addedTime)
    {
        m_nextAttackTime = Time.time + a_addedTime;
    }

    /// <summary>
    /// The next attack comes a_addedTime later.
    /// </summary>
    public void DelayNextAttackTime(float a_addedTime)
    {
        m_nextAttackTime = Mathf.Max(m_nextAttackTime, Time.time) + a_addedTime;
    }

    /// <summary>
    /// The creature got away from its melee attacker, which gives up the slot.
    /// </summary>
    public void TargetEvaded()
    {
        LastMeleeAttacker = MeleeAttacker;
        MeleeAttacker = null;
    }

    /// <summary>
    /// Whether the creature runs an action that keeps the AI off.
    /// </summary>
    public bool IsTargetRepellent()
    {
        IActionRepel repel = GetComponent<Actor>().GetRunningAction<IActionRepel>();
        return repel != null && repel.Repellent > 0;
    }

    private void Ring()
    {
        m_meleeInner.Clear();
        m_meleeOuter.Clear();
        m_ranged.Clear();
        foreach (AIController ai in m_ai)
        {
            AIManager.AIManagerData data = AIManager.Instance.GetFactionAIData(ai.CreatureType);
            float distance = Vector3.Distance(ai.transform.position, transform.position);
            if (distance <= data.InnerRadius && m_meleeInner.size < m_aiAllowedInInnerCircle)
            {
                m_meleeInner.Add(ai);
            }
            else if (distance <= data.OuterRadius)
            {
                m_meleeOuter.Add(ai);
            }
            else if (distance <= data.RangedRadius)
            {
                m_ranged.Add(ai);
            }
        }
    }

    private void Update()
    {
        Ring();
        if (Time.time < m_nextAttackTime)
        {
            return;
        }
        foreach (AIController ai in m_ai)
        {
            if (MeleeAttacker == null && ai.Mode == AIMode.Melee && m_meleeInner.Contains(ai))
            {
                MeleeAttacker = ai;
            }
            else if (RangedAttacker == null && ai.Mode == AIMode.Ranged && (m_meleeInner.Contains(ai) || m_meleeOuter.Contains(ai) || m_ranged.Contains(ai)))
            {
                RangedAttacker = ai;
            }
        }
    }
}
