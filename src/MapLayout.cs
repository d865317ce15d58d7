using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dungeon's map: the slots under it on their grid, the edges between them where walls stand,
/// the entry slot and the exit slot.
/// </summary>
public class MapLayout : MonoBehaviour
{
    [SerializeField]
    private MapLayoutSlot m_exitSlot;

    public List<MapLayoutSlot> Slots
    {
        get { return new List<MapLayoutSlot>(GetComponentsInChildren<MapLayoutSlot>(true)); }
    }

    /// <summary>
    /// The slot whose data marks it as the entry.
    /// </summary>
    public MapLayoutSlot Entry
    {
        get { return Slots.Find(a_slot => a_slot.PrefillData != null && a_slot.PrefillData.Entry); }
    }

    public MapLayoutSlot ExitSlot
    {
        get { return m_exitSlot; }
    }

    public MapLayoutMapWall GetWallBetween(MapLayoutSlot a_first, MapLayoutSlot a_second)
    {
        foreach (MapLayoutMapWall wall in GetComponentsInChildren<MapLayoutMapWall>(true))
        {
            if (wall.IsBetween(a_first, a_second))
            {
                return wall;
            }
        }
        return null;
    }
}
