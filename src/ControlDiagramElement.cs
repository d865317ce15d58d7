/*
 * One diagram slot tied to a primary input control and optional secondary controls, which
 * ControlDiagram matches against an action's binding. Showing and hiding work by activating or
 * deactivating its own GameObject, and Refresh records the action, sets the label text and shows
 * the slot.
 */
using InControl;
using UnityEngine;

/// <summary>
/// Used to link an in game element to the input control used to use that function.
/// </summary>
public class ControlDiagramElement : MonoBehaviour 
{
    public enum ElementMode
    {
        Controller, KeyboardMouse
    }

    [SerializeField]
    private ElementMode m_mode;

    [SerializeField]
    private InputControlType m_control;

    [SerializeField]
    private InputControlType[] m_secondaryControls;

    [SerializeField]
    private UILabel m_buttonLabel;

    [SerializeField]
    private UIWidget[] m_extraAlphaSprites;

    private PlayerAction m_currentAction;

    public ElementMode Mode { get { return m_mode; } }
    public InputControlType ControlType { get { return m_control; } }

    public InputControlType[] SecondaryControls { get { return m_secondaryControls; } }

    /// <summary>
    /// Empty until an action has been assigned through Refresh.
    /// </summary>
    public string CurrentActionName { get { return m_currentAction == null ? string.Empty : m_currentAction.Name.ToString(); } }

    public virtual void Clear()
    {
        gameObject.SetActive(false);
    }

    public virtual void Display()
    {
        gameObject.SetActive(true);
    }

    public virtual void Refresh(PlayerAction a_action)
    {
        m_currentAction = a_action;
        UIUtils.SetLabelText(m_buttonLabel, a_action.StringLink);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets alpha on the active child widgets found here plus the serialized extra widgets, which
    /// may lie outside this hierarchy; GetComponentsInChildren without true skips inactive
    /// children.
    /// </summary>
    public void SetAlpha(float a_alpha)
    {
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.alpha = a_alpha;
        }

        foreach (UIWidget widget in m_extraAlphaSprites)
        {
            widget.alpha = a_alpha;
        }
    }
}
