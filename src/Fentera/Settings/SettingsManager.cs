/*
 * Keeps the scene's settings component reachable through a static instance set in Awake and
 * cleared in OnDestroy, so Instance reads null until an Awake has run and after that object is
 * destroyed.
 */
using UnityEngine;

namespace Fentera.Settings
{
    /// <summary>
    /// Holds the game's settings.
    /// </summary>
    public class SettingsManager : MonoBehaviour
    {
        private static SettingsManager m_instance;
        public static SettingsManager Instance { get { return m_instance; } }

        [SerializeField]
        private ControlSettings m_controlSettings = new ControlSettings();

        public ControlSettings ControlSettings
        {
            get { return m_controlSettings; }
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
