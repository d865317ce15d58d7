using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The encounter being played, if any, on the stack of those under way, and the ids of the
/// encounters played in this dungeon and in this level.
/// </summary>
public class Encounter : MonoBehaviour
{
    private static Encounter m_instance;
    public static Encounter Instance { get { return m_instance; } }

    public static readonly List<string> DungeonEncounterHistory = new List<string>();
    public static readonly List<string> LevelEncounterHistory = new List<string>();

    /// <summary>
    /// The encounters under way, the latest on top.
    /// </summary>
    public static readonly Stack<Encounter> EncounterStack = new Stack<Encounter>();

    [SerializeField]
    private EncounterCard m_card;

    private Shop m_shop;

    public EncounterCard Card
    {
        get { return m_card; }
    }

    /// <summary>
    /// The encounter's shop, if it holds one.
    /// </summary>
    public Shop Shop
    {
        get { return m_shop; }
        set { m_shop = value; }
    }

    /// <summary>
    /// Ends the encounter: it leaves the stack and the scene.
    /// </summary>
    public void StopBehaviour()
    {
        if (EncounterStack.Count > 0 && EncounterStack.Peek() == this)
        {
            EncounterStack.Pop();
        }
        Destroy(gameObject);
    }

    private void Awake()
    {
        m_instance = this;
        EncounterStack.Push(this);
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
