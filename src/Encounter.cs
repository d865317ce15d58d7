using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The encounter being played, if any, and the ids of the encounters played in this dungeon and in
/// this level.
/// </summary>
public class Encounter : MonoBehaviour
{
    private static Encounter m_instance;
    public static Encounter Instance { get { return m_instance; } }

    public static readonly List<string> DungeonEncounterHistory = new List<string>();
    public static readonly List<string> LevelEncounterHistory = new List<string>();

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
