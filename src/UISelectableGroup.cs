using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selectables that the selection moves among, and the groups nested in it. Up and down from a
/// selectable with no neighbour there lead to the default of the group's selectOnUp or
/// selectOnDown. A press that no selectable takes goes to the innermost group with a SelectAction.
/// </summary>
public class UISelectableGroup : MonoBehaviour, IUISelectionObject
{
    public delegate void FocusDelegate(UISelectableGroup a_group, bool a_focus);

    /// <summary>
    /// Which of its groups holds the hovered selectable: the group itself for one of its own.
    /// </summary>
    public class GroupSelection
    {
        public UISelectableGroup SelectedGroup { get; internal set; }
    }

    /// <summary>
    /// Raised when the hovered selectable comes into the group's own selectables or leaves them.
    /// </summary>
    public event FocusDelegate OnFocus;

    public Action<UISelectable> SelectAction;

    public UISelectableGroup selectOnUp;
    public UISelectableGroup selectOnDown;

    [SerializeField]
    private List<UISelectable> m_selectables = new List<UISelectable>();
    [SerializeField]
    private List<UISelectableGroup> m_groups = new List<UISelectableGroup>();
    [SerializeField]
    private UISelectable m_defaultSelectable;
    [SerializeField]
    private SelectionCategory m_selectionCategory = SelectionCategory.Main;

    private readonly GroupSelection m_selection = new GroupSelection();

    public List<UISelectableGroup> Groups
    {
        get { return m_groups; }
    }

    public GroupSelection Selection
    {
        get { return m_selection; }
    }

    public UISelectable DefaultSelectable
    {
        get { return m_defaultSelectable; }
        set { m_defaultSelectable = value; }
    }

    public SelectionCategory SelectionCategory
    {
        get { return m_selectionCategory; }
        set { m_selectionCategory = value; }
    }

    public void Add(UISelectable a_selectable)
    {
        m_selectables.Add(a_selectable);
        a_selectable.Group = this;
    }

    public void Remove(UISelectable a_selectable)
    {
        m_selectables.Remove(a_selectable);
        if (a_selectable.Group == this)
        {
            a_selectable.Group = null;
        }
    }

    public bool Contains(UISelectable a_selectable)
    {
        return m_selectables.Contains(a_selectable);
    }

    /// <summary>
    /// Whether the selectable is in this group or one nested in it.
    /// </summary>
    internal bool Holds(UISelectable a_selectable)
    {
        return m_selectables.Contains(a_selectable) || m_groups.Exists(a_group => a_group != null && a_group.Holds(a_selectable));
    }

    /// <summary>
    /// The default if it can be hovered, else the first of its own or its groups' that can.
    /// </summary>
    internal UISelectable GetFirstSelectable()
    {
        if (m_defaultSelectable != null && m_defaultSelectable.CanHover)
        {
            return m_defaultSelectable;
        }
        UISelectable first = m_selectables.Find(a_selectable => a_selectable != null && a_selectable.CanHover);
        for (int i = 0; first == null && i < m_groups.Count; ++i)
        {
            first = m_groups[i].GetFirstSelectable();
        }
        return first;
    }

    /// <summary>
    /// Gives a press to the innermost group on the way to the selectable that has an action.
    /// </summary>
    internal bool Press(UISelectable a_selectable)
    {
        UISelectableGroup inner = m_groups.Find(a_group => a_group != null && a_group.Holds(a_selectable));
        if (inner != null && inner.Press(a_selectable))
        {
            return true;
        }
        if (SelectAction != null)
        {
            SelectAction(a_selectable);
            return true;
        }
        return false;
    }

    internal void Focus(bool a_focus)
    {
        if (OnFocus != null)
        {
            OnFocus(this, a_focus);
        }
    }

    private void Awake()
    {
        foreach (UISelectable selectable in m_selectables)
        {
            selectable.Group = this;
        }
    }
}
