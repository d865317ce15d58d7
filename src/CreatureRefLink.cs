using System;
using UnityEngine;

/// <summary>
/// A link to a kind of creature.
/// </summary>
[Serializable]
public class CreatureRefLink
{
    [SerializeField]
    private CreatureRef m_creatureRef;

    public CreatureRef Resolve()
    {
        return m_creatureRef;
    }
}
