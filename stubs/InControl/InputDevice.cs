// Stand-in for the InControl plug-in's InputDevice, InputControl and InputControlType: a device holds
// the state of its controls, which whoever feeds it sets.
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
        RightStickButton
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

    public class InputDevice
    {
        /// <summary>
        /// The device that stands in while none is attached; nothing on it is ever pressed.
        /// </summary>
        public static readonly InputDevice Null = new InputDevice();

        private readonly Dictionary<InputControlType, InputControl> m_controls = new Dictionary<InputControlType, InputControl>();

        public InputControl RightStickButton
        {
            get { return GetControl(InputControlType.RightStickButton); }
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
    }
}
