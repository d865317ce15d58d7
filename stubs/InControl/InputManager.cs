// Stand-in for the InControl plug-in's InputManager: keeps the attached devices and the active one,
// and announces attachments, detachments and changes of the active device. Devices are attached and
// detached by the start or a test, not by hardware. EnableVibration lets vibration reach them.
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace InControl
{
    public static class InputManager
    {
        private static readonly List<InputDevice> s_devices = new List<InputDevice>();

        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;
        public static event Action<InputDevice> OnActiveDeviceChanged;

        /// <summary>
        /// The device last attached, or InputDevice.Null while there is none.
        /// </summary>
        public static InputDevice ActiveDevice
        {
            get { return s_devices.Count > 0 ? s_devices[s_devices.Count - 1] : InputDevice.Null; }
        }

        /// <summary>
        /// While off, a device asked to vibrate stays still.
        /// </summary>
        public static bool EnableVibration { get; set; } = true;

        public static ReadOnlyCollection<InputDevice> Devices
        {
            get { return s_devices.AsReadOnly(); }
        }

        /// <summary>
        /// Makes the device the active one; a device already attached is only made active again.
        /// </summary>
        public static void AttachDevice(InputDevice a_device)
        {
            InputDevice active = ActiveDevice;
            bool wasAttached = s_devices.Remove(a_device);
            s_devices.Add(a_device);
            if (!wasAttached)
            {
                Raise(OnDeviceAttached, a_device);
            }
            if (active != a_device)
            {
                Raise(OnActiveDeviceChanged, a_device);
            }
        }

        /// <summary>
        /// The device attached before it becomes active again, or InputDevice.Null if none is left.
        /// </summary>
        public static void DetachDevice(InputDevice a_device)
        {
            InputDevice active = ActiveDevice;
            if (!s_devices.Remove(a_device))
            {
                return;
            }
            Raise(OnDeviceDetached, a_device);
            if (active != ActiveDevice)
            {
                Raise(OnActiveDeviceChanged, ActiveDevice);
            }
        }

        private static void Raise(Action<InputDevice> a_event, InputDevice a_device)
        {
            if (a_event != null)
            {
                a_event(a_device);
            }
        }
    }
}
