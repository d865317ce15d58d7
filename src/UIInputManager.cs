using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// Turns the active input device's presses into the interface's buttons: the d-pad moves, Action1
/// presses and Action2 backs out. Each press is raised once, on the frame it begins, then given to
/// the selection.
/// </summary>
public class UIInputManager : MonoBehaviour
{
    private static readonly Dictionary<InputControlType, InputButton> s_buttons = new Dictionary<InputControlType, InputButton>
    {
        { InputControlType.DPadUp, InputButton.Up },
        { InputControlType.DPadDown, InputButton.Down },
        { InputControlType.DPadLeft, InputButton.Left },
        { InputControlType.DPadRight, InputButton.Right },
        { InputControlType.Action1, InputButton.Select },
        { InputControlType.Action2, InputButton.Back },
    };

    /// <summary>
    /// Hides the cursor while set.
    /// </summary>
    public static bool DisableCursor { get; set; }

    public static event Action<InputButton> OnInputButton;

    private readonly HashSet<InputControlType> m_held = new HashSet<InputControlType>();

    private void Update()
    {
        InputDevice device = InControl.InputManager.ActiveDevice;
        foreach (KeyValuePair<InputControlType, InputButton> button in s_buttons)
        {
            if (!device.GetControl(button.Key).IsPressed)
            {
                m_held.Remove(button.Key);
            }
            else if (m_held.Add(button.Key))
            {
                if (OnInputButton != null)
                {
                    OnInputButton(button.Value);
                }
                UISelection.OnInputButton(button.Value);
            }
        }
    }
}
