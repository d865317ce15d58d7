/*
 * Shows which input drives each action on a diagram made of child ControlDiagramElement objects,
 * in controller or keyboard form as chosen by the serialized control method. Awake runs Init once,
 * which gathers the elements and then refreshes. Each later OnEnable, and each InControl device
 * attach, detach or active-device change, refreshes again. The highlight and hidden lists modify
 * every refresh: while any highlight is set, listed actions show at full alpha and the rest at a
 * quarter, and hidden actions are deactivated after they are laid out. Changes to these lists take
 * effect only at the next refresh.
 */
using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;

/// <summary>
/// Used to setup controller layouts as in displays that show the user input names.
/// </summary>
public class ControlDiagram : MonoBehaviour 
{
    /// <summary>
    /// Controller takes the binding-based refresh path; any other value takes the keyboard path.
    /// </summary>
    [SerializeField]
    private UserInputControl.ControlMethod m_controlMethod;

    /// <summary>
    /// Supports checks membership here, and ControlDiagramManager picks the first controller
    /// diagram whose list contains the active style.
    /// </summary>
    [SerializeField]
    private InputDeviceStyle[] m_deviceStyles;

    /// <summary>
    /// Set by PopulateControlElements during Init; every refresh iterates it, so it must be filled
    /// before any refresh runs.
    /// </summary>
    protected ControlDiagramElement[] m_controlElements;

    /// <summary>
    /// OnEnable refreshes only after this is set, so elements are gathered before the first
    /// refresh.
    /// </summary>
    private bool m_initialised = false;

    /// <summary>
    /// Holds action names as strings, compared with PlayerAction.Name on the controller path and
    /// with the button's name on the keyboard path; duplicate entries do not change the outcome.
    /// </summary>
    private List<string> m_highlightedActions = new List<string>();
    private List<string> m_hiddenActions = new List<string>();

    public bool Supports(InputDeviceStyle a_deviceStyle)
    {
        return m_deviceStyles.Contains(a_deviceStyle);
    }

    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        // One handler serves all three events and just forces a full refresh; OnDisable removes
        // them, so a disabled diagram does not react to device changes.
        InputManager.OnDeviceAttached += InputManager_OnActiveDeviceChanged;
        InputManager.OnDeviceDetached += InputManager_OnActiveDeviceChanged;
        InputManager.OnActiveDeviceChanged += InputManager_OnActiveDeviceChanged;

        if (m_initialised)
        {
            Refresh();
        }
    }

    void OnDisable()
    {
        InputManager.OnDeviceAttached -= InputManager_OnActiveDeviceChanged;
        InputManager.OnDeviceDetached -= InputManager_OnActiveDeviceChanged;
        InputManager.OnActiveDeviceChanged -= InputManager_OnActiveDeviceChanged;
    }

    void InputManager_OnActiveDeviceChanged(InputDevice a_device)
    {
        Refresh();
    }

    private void Init()
    {
        // The flag is set before populating, so repeated calls do no work.
        if (!m_initialised)
        {
            m_initialised = true;
            PopulateControlElements();
            
            Refresh();
        }
    }

    // populate the m_controlElements
    protected virtual void PopulateControlElements()
    {
        // Passing true includes inactive children, so elements already switched off in the scene
        // still belong to the diagram.
        m_controlElements = GetComponentsInChildren<ControlDiagramElement>(true);
    }

    [ContextMenu("Refresh")]
    private void Refresh()
    {
        if (m_controlMethod == UserInputControl.ControlMethod.Controller)
        {
            RefreshController();
        }
        else
        {
            RefreshKeyboard();
        }
    }

    /// <summary>
    /// Re-activates every element, updates its child button's display, then applies alpha and
    /// hiding by the button's name; an element with no InputControlsButton is shown but its alpha
    /// is left as it was.
    /// </summary>
    private void RefreshKeyboard()
    {
        // a dumb and simple version that just clears and displays each element
        foreach (ControlDiagramElement element in m_controlElements)
        {
            element.Display();
            InputControlsButton inputControlsButton = element.GetComponentInChildren<InputControlsButton>();
            if (inputControlsButton != null)
            {
                inputControlsButton.UpdateDisplay();
                string actionName = inputControlsButton.Button.ToString();
                if (m_highlightedActions.Count > 0)
                {
                    if (m_highlightedActions.Contains(actionName))
                    {
                        element.SetAlpha(1.0f);
                    }
                    else
                    {
                        element.SetAlpha(0.25f);
                    }
                }
                else
                {
                    element.SetAlpha(1.0f);
                }

                // Hiding runs after the alpha step, so an action that is both highlighted and
                // hidden ends up hidden.
                if (m_hiddenActions.Count > 0 && m_hiddenActions.Contains(actionName))
                {
                    element.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Clears every element first, so only elements matched to an allowed combat action with a
    /// controller binding end up shown; with no input manager instance the whole diagram stays
    /// empty.
    /// </summary>
    protected virtual void RefreshController()
    {
        foreach( ControlDiagramElement element in m_controlElements)
        {
            element.Clear();
        }

        if (Fentera.InputManager.Instance != null)
        {
            List<PlayerAction> actions = Fentera.InputManager.Instance.CombatActionSet.Actions.ToList();
            foreach( PlayerAction action in actions)
            {
                if (PauseMenuControlRebind.IsAllowedAction(action.Name, m_controlMethod))
                {
                    UIInputBinding.Binding binding = UIManager.Instance.GetControllerBinding(action);
                    if (binding != null)
                    {
                        // firstly search the exact semantic type
                        ControlDiagramElement element = m_controlElements.FirstOrDefault(c => c.ControlType == binding.InputControlType);
                        // Falls back to the first element that lists the control among its
                        // secondary controls; if neither search matches, the action is not shown
                        // at all.
                        if (element == null)
                        {
                            // then search all the secondary
                            element = m_controlElements.FirstOrDefault(c => c.SecondaryControls.Contains(binding.InputControlType));
                        }
                        if (element != null)
                        {
                            // Refresh labels and activates the element; if two actions resolve to
                            // the same element, the later action's label replaces the earlier one.
                            element.Refresh(action);
                            if (m_highlightedActions.Count > 0)
                            {
                                if (m_highlightedActions.Contains(action.Name))
                                {
                                    element.SetAlpha(1.0f);
                                }
                                else
                                {
                                    element.SetAlpha(0.25f);
                                }
                            }
                            else
                            {
                                element.SetAlpha(1.0f);
                            }

                            if (m_hiddenActions.Count > 0 && m_hiddenActions.Contains(action.Name))
                            {
                                element.Clear();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties both lists; what is displayed changes only on the next refresh.
    /// </summary>
    public void ClearModifiers()
    {
        m_highlightedActions.Clear();
        m_hiddenActions.Clear();
    }

    public void AddHighlight(InputButton a_button)
    {
        m_highlightedActions.Add(a_button.ToString());
    }

    public void AddHidden(InputButton a_button)
    {
        m_hiddenActions.Add(a_button.ToString());
    }
}
