using System;
using UnityEngine;

/// <summary>
/// The finishing attacks of one of the player's ways of fighting: the main one and its alternative.
/// </summary>
[Serializable]
public class PlayerCombatFinishers
{
    [SerializeField]
    private PlayerCombatAttack m_finisherAttack = new PlayerCombatAttack();
    [SerializeField]
    private PlayerCombatAttack m_finisherAttackAlt = new PlayerCombatAttack();

    public PlayerCombatAttack FinisherAttack
    {
        get { return m_finisherAttack; }
    }

    public PlayerCombatAttack FinisherAttackAlt
    {
        get { return m_finisherAttackAlt; }
    }

    /// <summary>
    /// a_handler hears of every creature that either finisher hits.
    /// </summary>
    public void SubscribeToFinishersOnHit(Action<PlayerCombatAttack, Targetable> a_handler)
    {
        m_finisherAttack.OnHit += a_handler;
        m_finisherAttackAlt.OnHit += a_handler;
    }

    public void UnSubscribeFromFinishersOnHit(Action<PlayerCombatAttack, Targetable> a_handler)
    {
        m_finisherAttack.OnHit -= a_handler;
        m_finisherAttackAlt.OnHit -= a_handler;
    }
}
