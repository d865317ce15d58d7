using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The encounter a level's combat plays: which of its spawners bring the player's allies.
/// </summary>
public class CombatEncounter : MonoBehaviour
{
    private static CombatEncounter m_instance;
    public static CombatEncounter Instance { get { return m_instance; } }

    [SerializeField]
    private List<AISpawner> m_friendlySpawners = new List<AISpawner>();

    public List<AISpawner> FriendlySpawners
    {
        get { return m_friendlySpawners; }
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
