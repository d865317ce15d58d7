using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The edge between two neighbouring slots of a layout, where walls can be added; a wall makes the
/// edge impassable.
/// </summary>
public class MapLayoutMapWall : MonoBehaviour
{
    [SerializeField]
    private MapLayoutSlot m_first;
    [SerializeField]
    private MapLayoutSlot m_second;

    private readonly List<string> m_walls = new List<string>();

    public bool Impassable
    {
        get { return m_walls.Count > 0; }
    }

    /// <summary>
    /// The ids of the walls on the edge.
    /// </summary>
    public List<string> Walls
    {
        get { return m_walls; }
    }

    public bool IsBetween(MapLayoutSlot a_first, MapLayoutSlot a_second)
    {
        return (m_first == a_first && m_second == a_second) || (m_first == a_second && m_second == a_first);
    }

    /// <summary>
    /// Adds the wall of that kind, rising into place when a_animate is set; nothing is drawn here.
    /// </summary>
    public void AddWall(string a_id, bool a_animate)
    {
        m_walls.Add(a_id);
    }
}
