using UnityEngine;

/// <summary>
/// An ability that strikes at range: it aims at the best target within its reach and angle.
/// </summary>
public class AbilityRanged : Ability
{
    [SerializeField]
    private float m_range = 10f;
    [SerializeField]
    private float m_angle = 45f;

    public float Range
    {
        get { return m_range; }
    }

    /// <summary>
    /// Degrees off the aim that a target may be.
    /// </summary>
    public float Angle
    {
        get { return m_angle; }
    }
}
