using System;
using UnityEngine;

/// <summary>
/// An element of the interface that the selection can hover and press. The selectOn fields name
/// where each direction leads from it.
/// </summary>
public class UISelectable : MonoBehaviour
{
    public delegate void NavigateDelegate(InputButton a_button);
    public delegate void HoverDelegate(UISelectable a_selectable, bool a_hovered);

    public event NavigateDelegate OnNavigateEvent;
    public event HoverDelegate OnHoverEvent;

    /// <summary>
    /// Called when the selectable is pressed; without one the press goes to its groups.
    /// </summary>
    public Action<UISelectable> SelectAction;

    public UISelectable selectOnUp;
    public UISelectable selectOnDown;
    public UISelectable selectOnLeft;
    public UISelectable selectOnRight;

    [SerializeField]
    private bool m_isSelectable = true;
    [SerializeField]
    private bool m_isEnabled = true;

    /// <summary>
    /// The group that holds it.
    /// </summary>
    public UISelectableGroup Group { get; internal set; }

    /// <summary>
    /// Whether the selection can move to it.
    /// </summary>
    public bool IsSelectable
    {
        get { return m_isSelectable; }
        set { m_isSelectable = value; }
    }

    /// <summary>
    /// Whether a press does anything.
    /// </summary>
    public bool IsEnabled
    {
        get { return m_isEnabled; }
        set { m_isEnabled = value; }
    }

    internal bool CanHover
    {
        get { return m_isSelectable && isActiveAndEnabled; }
    }

    public void Hover(bool a_hover)
    {
        if (OnHoverEvent != null)
        {
            OnHoverEvent(this, a_hover);
        }
    }

    internal void Navigate(InputButton a_button)
    {
        if (OnNavigateEvent != null)
        {
            OnNavigateEvent(a_button);
        }
    }

    internal UISelectable GetNeighbour(InputButton a_button)
    {
        switch (a_button)
        {
            case InputButton.Up:
                return selectOnUp;
            case InputButton.Down:
                return selectOnDown;
            case InputButton.Left:
                return selectOnLeft;
            case InputButton.Right:
                return selectOnRight;
        }
        return null;
    }
}
