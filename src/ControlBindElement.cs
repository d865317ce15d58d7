using System;
using InControl;
using UnityEngine;

/// <summary>
/// A row of the controls screen: an action's name and a field for each of its bindings. Pressing a
/// field listens for the next control pressed on the active device and binds it there. The row is
/// marked invalid while another action of its set shares one of its bindings.
/// </summary>
public class ControlBindElement : MonoBehaviour
{
    [Serializable]
    public class BindingField
    {
        public UISelectable Selectable;
        public UILabel Label;
    }

    public event Action OnBind;

    [SerializeField]
    private UILabel m_nameLabel;

    [SerializeField]
    private BindingField[] m_bindingFields = new BindingField[0];

    private PlayerAction m_playerAction;
    private BindingField m_listeningField;
    private bool m_released;
    private bool m_bound;

    public BindingField[] BindingFields
    {
        get { return m_bindingFields; }
    }

    public bool Invalid { get; set; }

    /// <summary>
    /// Shows the action's name and bindings, and marks the row invalid if a binding is shared.
    /// </summary>
    public PlayerAction PlayerAction
    {
        get { return m_playerAction; }
        set
        {
            m_playerAction = value;
            UIUtils.SetLabelText(m_nameLabel, value.StringLink);
            for (int i = 0; i < m_bindingFields.Length; i++)
            {
                m_bindingFields[i].Label.text = i < value.Bindings.Count ? value.Bindings[i].ToString() : string.Empty;
            }
            foreach (PlayerAction other in value.Owner.Actions)
            {
                if (other != value && other.Bindings.Exists(a_binding => value.Bindings.Contains(a_binding)))
                {
                    Invalid = true;
                }
            }
        }
    }

    /// <summary>
    /// Up from each field leads to the field of the same column in that row.
    /// </summary>
    public ControlBindElement SelectOnUp
    {
        set
        {
            for (int i = 0; i < m_bindingFields.Length; i++)
            {
                m_bindingFields[i].Selectable.selectOnUp = value.m_bindingFields[Mathf.Min(i, value.m_bindingFields.Length - 1)].Selectable;
            }
        }
    }

    public ControlBindElement SelectOnDown
    {
        set
        {
            for (int i = 0; i < m_bindingFields.Length; i++)
            {
                m_bindingFields[i].Selectable.selectOnDown = value.m_bindingFields[Mathf.Min(i, value.m_bindingFields.Length - 1)].Selectable;
            }
        }
    }

    private void Awake()
    {
        foreach (BindingField field in m_bindingFields)
        {
            field.Selectable.SelectAction = a_selectable => Listen(field);
        }
    }

    private void Listen(BindingField a_field)
    {
        if (m_listeningField == null)
        {
            m_listeningField = a_field;
            m_released = false;
            m_bound = false;
        }
    }

    /// <summary>
    /// While a field listens, the press that chose it must end first; the next control pressed is
    /// bound, and listening ends once that is let go, with the field hovered again, so that the
    /// press neither chooses a field nor moves the selection away.
    /// </summary>
    private void Update()
    {
        if (m_listeningField == null)
        {
            return;
        }
        InputControlType pressed = GetPressedControl();
        if (pressed == InputControlType.None)
        {
            if (m_bound)
            {
                UISelection.TryHover(m_listeningField.Selectable);
                m_listeningField = null;
            }
            m_released = true;
        }
        else if (m_released && !m_bound)
        {
            m_bound = true;
            Bind(Array.IndexOf(m_bindingFields, m_listeningField), pressed);
        }
    }

    private void Bind(int a_index, InputControlType a_control)
    {
        if (a_index < m_playerAction.Bindings.Count)
        {
            m_playerAction.Bindings[a_index] = a_control;
        }
        else
        {
            m_playerAction.Bindings.Add(a_control);
        }
        PlayerAction = m_playerAction;
        if (OnBind != null)
        {
            OnBind();
        }
    }

    private static InputControlType GetPressedControl()
    {
        InputDevice device = InControl.InputManager.ActiveDevice;
        foreach (InputControlType control in Enum.GetValues(typeof(InputControlType)))
        {
            if (control != InputControlType.None && device.GetControl(control).IsPressed)
            {
                return control;
            }
        }
        return InputControlType.None;
    }
}
