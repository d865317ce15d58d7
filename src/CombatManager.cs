using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The combat of a level: the creatures that can be targeted and the projectiles in flight.
/// </summary>
public class CombatManager : MonoBehaviour
{
    private static CombatManager m_instance;
    public static CombatManager Instance { get { return m_instance; } }

    private readonly List<Targetable> m_targets = new List<Targetable>();
    private readonly List<CombatProxyProjectile> m_projectiles = new List<CombatProxyProjectile>();
    private readonly List<Companion> m_companions = new List<Companion>();

    public List<Targetable> Targets
    {
        get { return m_targets; }
    }

    public List<CombatProxyProjectile> Projectiles
    {
        get { return m_projectiles; }
    }

    /// <summary>
    /// The companions fighting in the level.
    /// </summary>
    public List<Companion> Companions
    {
        get { return m_companions; }
    }

    public event Action<Targetable> OnTargetAdded;

    /// <summary>
    /// A creature joins the combat.
    /// </summary>
    public void AddTarget(Targetable a_target)
    {
        m_targets.Add(a_target);
        if (OnTargetAdded != null)
        {
            OnTargetAdded(a_target);
        }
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
