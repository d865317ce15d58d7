using UnityEngine;

/// <summary>
/// A card that brings a modifier into play.
/// </summary>
public class UtilityCard : Card
{
    [SerializeField]
    private Modifier m_modifier;

    /// <summary>
    /// The modifier's prefab.
    /// </summary>
    public Modifier Modifier
    {
        get { return m_modifier; }
    }
}
