using UnityEngine;

/// <summary>
/// Where an effect hits: a creature, a point, or a creature at a point.
/// </summary>
public class CombatTarget
{
    private readonly Targetable m_targetable;
    private readonly Vector3 m_position;

    public CombatTarget(Targetable a_targetable) : this(a_targetable, a_targetable.AimTransform.position)
    {
    }

    public CombatTarget(Vector3 a_position) : this(null, a_position)
    {
    }

    public CombatTarget(Targetable a_targetable, Vector3 a_position)
    {
        m_targetable = a_targetable;
        m_position = a_position;
    }

    /// <summary>
    /// The creature hit, or null.
    /// </summary>
    public Targetable Targetable
    {
        get { return m_targetable; }
    }

    public Vector3 Position
    {
        get { return m_position; }
    }
}
