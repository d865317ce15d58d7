using System;
using InControl;
using UnityEngine;

/// <summary>
/// A control of a nav bar that does its action when its input button is pressed; from the keyboard
/// and mouse only when its data allows.
/// </summary>
public class NavBarButton : NavBarControl
{
    public class Data
    {
        public Action<UISelectable> Action;
        public bool AllowKMInput;
    }

    [SerializeField]
    private InputButton m_button;

    private Data m_data = new Data();

    public void Set(Data a_data)
    {
        m_data = a_data;
    }

    public bool CanPress(InputButton a_button)
    {
        return a_button == m_button && (m_data.AllowKMInput || Fentera.InputManager.ActiveDeviceClass == InputDeviceClass.Controller);
    }

    public void OnSelected(UISelectable a_selectable)
    {
        if (m_data.Action != null)
        {
            m_data.Action(a_selectable);
        }
    }
}
