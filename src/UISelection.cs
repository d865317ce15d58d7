using System.Collections.Generic;

/// <summary>
/// The one current selection: the group that the input moves in, and the selectable hovered in it.
/// A locked group keeps the selection from other groups until it is unlocked; a blocked category
/// takes the selection from its groups and lets none of them have it until one is unlocked.
/// </summary>
public static class UISelection
{
    /// <summary>
    /// What a shown menu's group took the selection from, given back when the menu hides.
    /// </summary>
    private class Focus
    {
        public UISelectableGroup m_group;
        public UISelectableGroup m_previousGroup;
        public UISelectableGroup m_previousLock;
        public UISelectable m_previousHover;
    }

    private static readonly HashSet<SelectionCategory> s_blocked = new HashSet<SelectionCategory>();
    private static readonly List<Focus> s_focus = new List<Focus>();
    private static UISelectableGroup s_group;
    private static UISelectableGroup s_locked;
    private static UISelectable s_hovered;

    public static void BlockSelection(IUISelectionObject a_object)
    {
        BlockSelectionByCategory(a_object.SelectionCategory);
    }

    public static void BlockSelectionByCategory(SelectionCategory a_category)
    {
        s_blocked.Add(a_category);
        if (s_group != null && s_group.SelectionCategory == a_category)
        {
            SetGroup(null);
            s_locked = null;
        }
    }

    /// <summary>
    /// Lifts the block that BlockSelection put on the object's category.
    /// </summary>
    public static void UnblockSelection(IUISelectionObject a_object)
    {
        s_blocked.Remove(a_object.SelectionCategory);
    }

    /// <summary>
    /// Lifts the block on the group's category and the group's lock.
    /// </summary>
    public static void UnlockGroup(UISelectableGroup a_group)
    {
        s_blocked.Remove(a_group.SelectionCategory);
        if (s_locked == a_group)
        {
            s_locked = null;
        }
    }

    public static void LockGroup(UISelectableGroup a_group, UISelectable a_hover = null)
    {
        s_locked = a_group;
        if (a_hover != null)
        {
            TryHover(a_hover);
        }
    }

    /// <summary>
    /// Makes the group current unless its category is blocked or another group is locked; the
    /// group's default is hovered unless a_hoverDefault is false, and then the first input hovers
    /// it.
    /// </summary>
    public static bool TrySetGroup(UISelectableGroup a_group, bool a_hoverDefault = true)
    {
        if (s_blocked.Contains(a_group.SelectionCategory) || (s_locked != null && s_locked != a_group))
        {
            return false;
        }
        SetGroup(a_group);
        if (a_hoverDefault)
        {
            Hover(a_group.GetFirstSelectable());
        }
        return true;
    }

    public static void TryClearGroup(UISelectableGroup a_group)
    {
        if (s_group == a_group)
        {
            SetGroup(null);
        }
        if (s_locked == a_group)
        {
            s_locked = null;
        }
    }

    /// <summary>
    /// Unhovers the hovered selectable if it is in the group.
    /// </summary>
    public static void UnlockHoveredObject(UISelectableGroup a_group)
    {
        if (s_hovered != null && a_group.Holds(s_hovered))
        {
            Hover(null);
        }
    }

    public static bool TryHover(UISelectable a_selectable)
    {
        if (s_group == null || !a_selectable.CanHover || !s_group.Holds(a_selectable))
        {
            return false;
        }
        Hover(a_selectable);
        return true;
    }

    internal static void PushFocus(UISelectableGroup a_group)
    {
        s_focus.Add(new Focus { m_group = a_group, m_previousGroup = s_group, m_previousLock = s_locked, m_previousHover = s_hovered });
        s_locked = null;
        UnlockGroup(a_group);
        TrySetGroup(a_group);
    }

    internal static void PopFocus(UISelectableGroup a_group)
    {
        int index = s_focus.FindLastIndex(a_focus => a_focus.m_group == a_group);
        if (index < 0)
        {
            return;
        }
        Focus focus = s_focus[index];
        s_focus.RemoveAt(index);
        // A group that let the selection go before hiding, as a dialog's OK does, gives it back too.
        if (s_group == a_group || s_group == null)
        {
            SetGroup(focus.m_previousGroup);
            s_locked = focus.m_previousLock;
            if (focus.m_previousHover != null)
            {
                TryHover(focus.m_previousHover);
            }
        }
    }

    /// <summary>
    /// Moves the hover by a direction or presses the hovered selectable. While the current group
    /// has nothing hovered, the first input hovers its default, and a press presses it too.
    /// </summary>
    internal static void OnInputButton(InputButton a_button)
    {
        if (s_group == null || s_blocked.Contains(s_group.SelectionCategory))
        {
            return;
        }
        if (s_hovered == null || !s_group.Holds(s_hovered))
        {
            Hover(s_group.GetFirstSelectable());
            if (a_button != InputButton.Select || s_hovered == null)
            {
                return;
            }
        }
        UISelectable hovered = s_hovered;
        if (a_button == InputButton.Select)
        {
            if (hovered.IsEnabled)
            {
                if (hovered.SelectAction != null)
                {
                    hovered.SelectAction(hovered);
                }
                else
                {
                    s_group.Press(hovered);
                }
            }
            return;
        }
        hovered.Navigate(a_button);
        UISelectable next = hovered.GetNeighbour(a_button);
        if ((next == null || !next.CanHover) && hovered.Group != null)
        {
            UISelectableGroup nextGroup = a_button == InputButton.Up ? hovered.Group.selectOnUp : a_button == InputButton.Down ? hovered.Group.selectOnDown : null;
            next = nextGroup != null ? nextGroup.GetFirstSelectable() : null;
        }
        if (next != null && next.CanHover && s_group.Holds(next))
        {
            Hover(next);
        }
    }

    private static void SetGroup(UISelectableGroup a_group)
    {
        Hover(null);
        s_group = a_group;
    }

    private static void Hover(UISelectable a_selectable)
    {
        UISelectable previous = s_hovered;
        if (previous == a_selectable)
        {
            return;
        }
        s_hovered = a_selectable;
        if (previous != null)
        {
            previous.Hover(false);
        }
        if (a_selectable != null)
        {
            a_selectable.Hover(true);
        }

        UISelectableGroup previousGroup = previous != null ? previous.Group : null;
        UISelectableGroup group = a_selectable != null ? a_selectable.Group : null;
        if (previousGroup != group)
        {
            if (previousGroup != null)
            {
                previousGroup.Focus(false);
            }
            if (group != null)
            {
                group.Focus(true);
            }
        }
        if (s_group != null)
        {
            s_group.Selection.SelectedGroup = group;
        }
    }
}
