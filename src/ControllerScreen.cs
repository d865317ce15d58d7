/*
 * Settings screen that shows panels for the active device and toggles vibration. Each time it
 * starts showing, Refresh activates the panels whose class and style list match the active device
 * and turns the rest off, then updates the labels. The vibration button flips a profile value
 * stored as 1 for on and 0 for off, applies it to InControl, updates its label and saves the
 * profile.
 */
using System;
using InControl;
using UnityEngine;

/// <summary>
/// The screen that contains controller settings.
/// </summary>
public class ControllerScreen : SettingsScreen 
{
    /// <summary>
    /// A panel is shown when the active device's class equals Class and its style appears in Style;
    /// an empty Style array never shows it.
    /// </summary>
    [Serializable]
    public class PanelBinding
    {
        public InputDeviceClass Class;
        public InputDeviceStyle[] Style;
        public GameObject Panel;
    }

    [SerializeField]
    private PanelBinding[] m_panelBindings;

    [SerializeField]
    private PauseMenuButton m_controllerItem;

    [SerializeField]
    private UILabel m_controllerLabel;

    [SerializeField]
    private PauseMenuButton m_vibrationItem;

    [SerializeField]
    private UILabel m_vibrationLabel;

    [SerializeField]
    private StringLink m_controllerEnabledString;

    [SerializeField]
    private StringLink m_controllerDisabledString;

    [SerializeField]
    private StringLink m_vibrationEnabledString;

    [SerializeField]
    private StringLink m_vibrationDisabledString;

    protected override void Awake()
    {
        base.Awake();

        if (m_controllerItem)
        {
            // Clicks on either button are routed to handlers here; a button left unassigned is
            // skipped.
            m_controllerItem.OverrideOnClick = (PauseMenuButton s) =>
            {
                OnController();
            };
        }

        if (m_vibrationItem)
        {
            m_vibrationItem.OverrideOnClick = (PauseMenuButton s) =>
            {
                OnVibration();
            };
        }
    }

    public override void OnTransitionStart(Menu a_menu, bool a_showing)
    {
        base.OnTransitionStart(a_menu, a_showing);

        if (a_showing)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        InputDevice inputDevice = InputManager.ActiveDevice;

        foreach (PanelBinding binding in m_panelBindings)
        {
            bool found = false;

            if (inputDevice.DeviceClass == binding.Class)
            {
                foreach (InputDeviceStyle style in binding.Style)
                {
                    if (style == inputDevice.DeviceStyle)
                    {
                        found = true;
                    }
                }
            }

            // Every panel is set on each call, so panels left on for a previous device are turned
            // off.
            binding.Panel.SetActive(found);
        }

        UpdateControllerLabel();
        UpdateVibrationLabel();
    }

    private void OnController()
    {
        Refresh();
    }

    public void UpdateControllerLabel()
    {
        if (m_controllerLabel)
        {
        }
    }

    private void OnVibration()
    {
        var keyData = ProfileManager.Instance.Profile.KeyData;
        // A missing key reads as 1, so vibration counts as enabled by default.
        int current = keyData.GetInt("VIBRATION", 1);
        keyData.SetInt("VIBRATION", current == 1 ? 0 : 1);
        // Example: a current value of 1 stores 0 and disables vibration, since 1 != 1 is false; a
        // current value of 0 stores 1 and enables it.
        InputManager.EnableVibration = current != 1;
        UpdateVibrationLabel();
        ProfileManager.Instance.SaveAsync(true);
    }

    private void UpdateVibrationLabel()
    {
        bool enabled = ProfileManager.Instance.Profile.KeyData.GetInt("VIBRATION", 1) == 1;

        StringLink stringToUse = !enabled ? m_vibrationDisabledString : m_vibrationEnabledString;
        UIUtils.SetLabelText(m_vibrationLabel, stringToUse, UIManager.StringLibrary);
    }
}
