using UnityEngine;

/// <summary>
/// A kind of creature and its faction.
/// </summary>
public class CreatureRef : ScriptableObject
{
    [SerializeField]
    private CreatureType m_creatureType;

    public CreatureType CreatureType
    {
        get { return m_creatureType; }
    }
}
