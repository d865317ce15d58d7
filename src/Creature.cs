using UnityEngine;

/// <summary>
/// A creature of a faction.
/// </summary>
public class Creature : MonoBehaviour
{
    [SerializeField]
    private CreatureType m_creatureType;

    public CreatureType CreatureType
    {
        get { return m_creatureType; }
    }
}
