// Stand-in for the InControl plug-in's InputManager: keeps the attached devices and the active one.
// Devices are fed by the start or a test, not by hardware.
using System.Collections.Generic;

namespace InControl
{
    public static class InputManager
    {
        private static readonly List<InputDevice> s_devices = new List<InputDevice>();

        /// <summary>
        /// The device last attached, or InputDevice.Null while there is none.
        /// </summary>
        public static InputDevice ActiveDevice
        {
            get { return s_devices.Count > 0 ? s_devices[s_devices.Count - 1] : InputDevice.Null; }
        }

        public static void AttachDevice(InputDevice a_device)
        {
            s_devices.Add(a_device);
        }
    }
}
