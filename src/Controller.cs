using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What drives a creature in combat, the player's or an AI's: its animator and model, and the state
/// that targeting reads (prone, stunned, armoured, blocking).
/// </summary>
public class Controller : MonoBehaviour
{
    [SerializeField]
    private global::Fentera.Action m_prone;
    [SerializeField]
    private List<Destroyable> m_armor = new List<Destroyable>();
    [SerializeField]
    private float m_proneTargetScoreOffset;
    [SerializeField]
    private CreatureType m_creatureType;

    private float m_stunEndTime;
    private int m_ignoreHits;

    /// <summary>
    /// The action that knocks it down, or null for a creature that cannot be knocked down.
    /// </summary>
    public global::Fentera.Action Prone
    {
        get { return m_prone; }
    }

    /// <summary>
    /// The pieces of armour it still wears.
    /// </summary>
    public List<Destroyable> Armor
    {
        get { return m_armor; }
    }

    public bool Blocking
    {
        get { return GetComponent<Actor>().GetRunningAction<ActionBlock>() != null; }
    }

    /// <summary>
    /// Added to its score when it is chosen among prone targets.
    /// </summary>
    public float ProneTargetScoreOffset
    {
        get { return m_proneTargetScoreOffset; }
    }

    /// <summary>
    /// Its faction.
    /// </summary>
    public CreatureType CreatureType
    {
        get { return m_creatureType; }
    }

    public AnimatorProxy Animator
    {
        get { return GetComponentInChildren<AnimatorProxy>(); }
    }

    public Model Model
    {
        get { return GetComponentInChildren<Model>(); }
    }

    /// <summary>
    /// While above zero, hits are ignored.
    /// </summary>
    public int IgnoreHits
    {
        get { return m_ignoreHits; }
        set { m_ignoreHits = value; }
    }

    /// <summary>
    /// Whether it will still be stunned a_time seconds from now.
    /// </summary>
    public bool IsStunned(float a_time)
    {
        return Time.time + a_time < m_stunEndTime;
    }
}
