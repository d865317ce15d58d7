using System;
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
        /// The axis as it was read at this frame's update.
        /// </summary>
        public Vector2 GetLastAxis(InputAxis a_axis)
        {
            return m_lastMove;
        }

        private void Update()
        {
            m_lastMove = GetAxis(InputAxis.Move);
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
