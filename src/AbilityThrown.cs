using UnityEngine;

/// <summary>
/// An ability that the player aims and throws, at one creature, as a projectile at one creature, or
/// at an area.
/// </summary>
public class AbilityThrown : Ability
{
    public enum TargetMode
    {
        Single,
        SingleProjectile,
        Area
    }

    [SerializeField]
    private TargetMode m_mode;
    [SerializeField]
    private float m_range = 10f;
    [SerializeField]
    private float m_initialDistance = 3f;
    [SerializeField]
    private string m_throwAnimation = "Throw";

    public TargetMode Mode
    {
        get { return m_mode; }
    }

    public float Range
    {
        get { return m_range; }
    }

    /// <summary>
    /// How far ahead of the player aiming starts.
    /// </summary>
    public float InitialDistance
    {
        get { return m_initialDistance; }
    }

    /// <summary>
    /// The trigger that releases the throw.
    /// </summary>
    public string ThrowAnimation
    {
        get { return m_throwAnimation; }
    }
}
