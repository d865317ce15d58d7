using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dungeon's map on the card table: its layout, the player's counter and the slot the player
/// last moved to, and the group of slots that the player picks the next one from. Picking a slot
/// that can be moved to moves the counter there.
/// </summary>
public class Map : MonoBehaviour
{
    private static Map m_instance;
    public static Map Instance { get { return m_instance; } }

    [SerializeField]
    private UISelectableGroup m_selectableGroup;
    [SerializeField]
    private PlayerCounter m_playerCounter;
    [SerializeField]
    private SimplePathFinder m_pathFinder;

    private MapLayout m_mapLayout;

    /// <summary>
    /// Setting a layout puts its slots in the group, each leading to its neighbours on the grid.
    /// </summary>
    public MapLayout MapLayout
    {
        get { return m_mapLayout; }
        set
        {
            m_mapLayout = value;
            if (value == null)
            {
                return;
            }
            m_pathFinder.FindNodes(value.transform);
            List<MapLayoutSlot> slots = value.Slots;
            foreach (MapLayoutSlot slot in slots)
            {
                UISelectable selectable = slot.Selectable;
                m_selectableGroup.Add(selectable);
                selectable.selectOnUp = Neighbour(slots, slot, 0f, 1f);
                selectable.selectOnDown = Neighbour(slots, slot, 0f, -1f);
                selectable.selectOnLeft = Neighbour(slots, slot, -1f, 0f);
                selectable.selectOnRight = Neighbour(slots, slot, 1f, 0f);
            }
        }
    }

    public UISelectableGroup SelectableGroup
    {
        get { return m_selectableGroup; }
    }

    public PlayerCounter PlayerCounter
    {
        get { return m_playerCounter; }
    }

    public MapLayoutSlot LastSelectedSlot { get; set; }

    public bool Complete { get; set; }

    public PathResult FindActionablePath(SimplePathNode a_origin, SimplePathNode a_target)
    {
        return new PathResult(m_pathFinder.FindPath(a_origin, a_target));
    }

    /// <summary>
    /// Moves the player's counter to the slot, which becomes the last selected, and lets the slots
    /// see what can be moved to now.
    /// </summary>
    public void MoveTo(MapLayoutSlot a_slot)
    {
        LastSelectedSlot = a_slot;
        m_playerCounter.MoveTo(a_slot);
        Debug.Log("Map: the counter moves to " + a_slot.name + " at " + a_slot.GridPosition);
        foreach (MapLayoutSlot slot in m_mapLayout.Slots)
        {
            slot.UpdateSlot();
        }
    }

    private static UISelectable Neighbour(List<MapLayoutSlot> a_slots, MapLayoutSlot a_slot, float a_x, float a_y)
    {
        MapLayoutSlot neighbour = a_slots.Find(a_other => a_other.IsAt(a_slot.GridPosition + new Vector2(a_x, a_y)));
        return neighbour != null ? neighbour.Selectable : null;
    }

    private void OnSlotSelected(UISelectable a_selectable)
    {
        MapLayoutSlot slot = a_selectable.GetComponent<MapLayoutSlot>();
        if (slot != null && slot.CanMoveTo)
        {
            MoveTo(slot);
        }
    }

    private void Awake()
    {
        m_instance = this;
        m_selectableGroup.SelectAction = OnSlotSelected;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
