using UnityEngine;

namespace Fentera.Cameras
{
    /// <summary>
    /// The camera that follows the player in a level; the card camera can take its pose.
    /// </summary>
    public class PlayerCamera : MonoBehaviour
    {
        private static PlayerCamera m_instance;
        public static PlayerCamera Instance { get { return m_instance; } }

        /// <summary>
        /// The fade over the player camera's picture.
        /// </summary>
        public Fentera.PostProcess.CameraFade CameraFadeComponent
        {
            get { return GetComponent<Fentera.PostProcess.CameraFade>(); }
        }

        private void Awake()
        {
            m_instance = this;
        }

        private void OnDestroy()
        {
            m_instance = null;
        }
    }
}
