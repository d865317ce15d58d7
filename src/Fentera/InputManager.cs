using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

namespace Fentera
{
    /// <summary>
    /// The game's input: the combat and interface actions with their default bindings, and the
    /// class of the active device, announced whenever it changes.
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        private static InputManager m_instance;
        public static InputManager Instance { get { return m_instance; } }

        public delegate void InputDeviceClassDelegate(InputDeviceClass a_deviceClass);

        public static InputDeviceClassDelegate OnInputDeviceClassChanged;

        private static InputDeviceClass s_activeDeviceClass;

        private readonly PlayerActionSet m_combatActionSet = new PlayerActionSet();
        private readonly Dictionary<InputButton, float> m_pressTimes = new Dictionary<InputButton, float>();
        private readonly HashSet<InputButton> m_held = new HashSet<InputButton>();
        private Vector2 m_lastMove;
        private readonly PlayerActionSet m_uiActionSet = new PlayerActionSet();

        public static InputDeviceClass ActiveDeviceClass
        {
            get { return s_activeDeviceClass; }
        }

        public PlayerActionSet CombatActionSet
        {
            get { return m_combatActionSet; }
        }

        public PlayerActionSet UIActionSet
        {
            get { return m_uiActionSet; }
        }

        /// <summary>
        /// The axis as the active device has it now: the left stick for moving.
        /// </summary>
        public Vector2 GetAxis(InputAxis a_axis)
        {
            TwoAxisInputControl stick = InControl.InputManager.ActiveDevice.LeftStick;
            return new Vector2(stick.X, stick.Y);
        }

        /// <summary>
        /// The axis turned from the screen into the level, x east and y north. The level's camera
        /// looks north, so up on the stick is already north.
        /// </summary>
        public Vector2 GetRelativeAxis(InputAxis a_axis)
        {
            return GetAxis(a_axis);
        }

        /// <summary>
        /// Seconds since the combat button was last pressed; the greatest float when it has not been,
        /// or its press has been cleared.
        /// </summary>
        public float GetTimeSinceButtonPressed(InputButton a_button)
        {
            float pressTime;
            return m_pressTimes.TryGetValue(a_button, out pressTime) ? Time.time - pressTime : float.MaxValue;
        }

        /// <summary>
        /// Forgets the last press of the button, so that it is used once.
        /// </summary>
        public void ClearButtonPressed(InputButton a_button)
        {
            m_pressTimes.Remove(a_button);
        }

        /// <summary>
        /// The axis as it was read at this frame's update.
        /// </summary>
        public Vector2 GetLastAxis(InputAxis a_axis)
        {
            return m_lastMove;
        }

        /// <summary>
        /// Reads the axis, and notes the time of each combat button's press as it begins.
        /// </summary>
        private void Update()
        {
            m_lastMove = GetAxis(InputAxis.Move);
            foreach (PlayerAction action in m_combatActionSet.Actions)
            {
                InputButton button;
                if (!Enum.TryParse(action.Name, out button))
                {
                    continue;
                }
                if (!action.Bindings.Exists(a_control => InControl.InputManager.ActiveDevice.GetControl(a_control).IsPressed))
                {
                    m_held.Remove(button);
                }
                else if (m_held.Add(button))
                {
                    m_pressTimes[button] = Time.time;
                }
            }
        }

        private void Awake()
        {
            m_instance = this;

            AddAction(m_combatActionSet, "Weapon", InputControlType.Action3);
            AddAction(m_combatActionSet, "Artifact", InputControlType.Action4);
            AddAction(m_combatActionSet, "Pause", InputControlType.Start);
            AddAction(m_uiActionSet, "Select", InputControlType.Action1);
            AddAction(m_uiActionSet, "Back", InputControlType.Action2);

            InControl.InputManager.OnActiveDeviceChanged += OnActiveDeviceChanged;
            OnActiveDeviceChanged(InControl.InputManager.ActiveDevice);
        }

        private void OnDestroy()
        {
            InControl.InputManager.OnActiveDeviceChanged -= OnActiveDeviceChanged;
            m_instance = null;
        }

        private static void AddAction(PlayerActionSet a_set, string a_name, InputControlType a_binding)
        {
            PlayerAction action = new PlayerAction(a_name, a_set);
            action.StringLink = new StringLink { Key = "action_" + a_name.ToLowerInvariant() };
            action.Bindings.Add(a_binding);
        }

        private void OnActiveDeviceChanged(InputDevice a_device)
        {
            if (a_device.DeviceClass != s_activeDeviceClass)
            {
                s_activeDeviceClass = a_device.DeviceClass;
                if (OnInputDeviceClassChanged != null)
                {
                    OnInputDeviceClassChanged(s_activeDeviceClass);
                }
            }
        }
    }
}
