using System;
using InControl;
using UnityEngine;

namespace Fentera.Settings
{
    /// <summary>
    /// The settings of the controls: the style of device whose button prompts are shown, whatever
    /// device is attached, unless it is left Unknown.
    /// </summary>
    [Serializable]
    public class ControlSettings
    {
        [SerializeField]
        private InputDeviceStyle m_overrideInputDeviceStyle = InputDeviceStyle.Unknown;

        public InputDeviceStyle GetOverrideInputDeviceStyle(InputDeviceStyle a_deviceStyle)
        {
            return m_overrideInputDeviceStyle == InputDeviceStyle.Unknown ? a_deviceStyle : m_overrideInputDeviceStyle;
        }
    }
}
