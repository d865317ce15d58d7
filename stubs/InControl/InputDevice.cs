// Stand-in for the InControl plug-in's InputDevice, InputControl, TwoAxisInputControl and the enums
// that name controls, device classes and device styles: a device holds the state of its controls,
// which whoever feeds it sets, and keeps the vibration last asked of it.
using System.Collections.Generic;

namespace InControl
{
    public enum InputControlType
    {
        None,
        Action1,
        Action2,
        Action3,
        Action4,
        DPadUp,
        DPadDown,
        DPadLeft,
        DPadRight,
        LeftStickButton,
        RightStickButton,
        RightStickUp,
        RightStickDown,
        LeftStickUp,
        LeftStickDown,
        LeftStickLeft,
        LeftStickRight,
        Start
    }

    public enum InputDeviceClass
    {
        Unknown,
        Controller
    }

    public enum InputDeviceStyle
    {
        Unknown,
        Xbox,
        PlayStation,
        NintendoSwitch
    }

    public class InputControl
    {
        public bool IsPressed { get; private set; }

        public void UpdateWithState(bool a_state)
        {
            IsPressed = a_state;
        }

        public static implicit operator bool(InputControl a_control)
        {
            return a_control.IsPressed;
        }
    }

    /// <summary>
    /// A stick, read from its direction controls: Y is 1 while pushed up and -1 while pushed down, X
    /// is 1 while pushed right and -1 while pushed left.
    /// </summary>
    public class TwoAxisInputControl
    {
        private readonly InputControl m_up;
        private readonly InputControl m_down;
        private readonly InputControl m_left;
        private readonly InputControl m_right;

        internal TwoAxisInputControl(InputControl a_up, InputControl a_down, InputControl a_left = null, InputControl a_right = null)
        {
            m_up = a_up;
            m_down = a_down;
            m_left = a_left ?? new InputControl();
            m_right = a_right ?? new InputControl();
        }

        public float X
        {
            get { return (m_right.IsPressed ? 1f : 0f) - (m_left.IsPressed ? 1f : 0f); }
        }

        public float Y
        {
            get { return (m_up.IsPressed ? 1f : 0f) - (m_down.IsPressed ? 1f : 0f); }
        }
    }

    public class InputDevice
    {
        /// <summary>
        /// The device that stands in while none is attached; nothing on it is ever pressed.
        /// </summary>
        public static readonly InputDevice Null = new InputDevice(InputDeviceClass.Unknown);

        private readonly Dictionary<InputControlType, InputControl> m_controls = new Dictionary<InputControlType, InputControl>();

        public InputDevice(InputDeviceClass a_deviceClass = InputDeviceClass.Controller, InputDeviceStyle a_deviceStyle = InputDeviceStyle.Unknown)
        {
            DeviceClass = a_deviceClass;
            DeviceStyle = a_deviceStyle;
        }

        public InputDeviceClass DeviceClass { get; private set; }

        public InputDeviceStyle DeviceStyle { get; private set; }

        /// <summary>
        /// The strength of the last Vibrate, 0 when still.
        /// </summary>
        public float Vibration { get; private set; }

        public InputControl RightStickButton
        {
            get { return GetControl(InputControlType.RightStickButton); }
        }

        public TwoAxisInputControl RightStick
        {
            get { return new TwoAxisInputControl(GetControl(InputControlType.RightStickUp), GetControl(InputControlType.RightStickDown)); }
        }

        public TwoAxisInputControl LeftStick
        {
            get { return new TwoAxisInputControl(GetControl(InputControlType.LeftStickUp), GetControl(InputControlType.LeftStickDown), GetControl(InputControlType.LeftStickLeft), GetControl(InputControlType.LeftStickRight)); }
        }

        public InputControl GetControl(InputControlType a_type)
        {
            InputControl control;
            if (!m_controls.TryGetValue(a_type, out control))
            {
                control = new InputControl();
                m_controls[a_type] = control;
            }
            return control;
        }

        public void StopVibration()
        {
            Vibrate(0f);
        }

        public void Vibrate(float a_intensity)
        {
            Vibration = InputManager.EnableVibration ? a_intensity : 0f;
        }
    }
}
