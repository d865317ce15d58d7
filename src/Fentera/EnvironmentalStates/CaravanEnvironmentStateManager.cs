/*
 * Keeps the caravan's environment state. SetPendingState stores a state statically, and Show
 * applies it, records it in the profile and activates the object.
 */
using UnityEngine;

namespace Fentera.EnvironmentalStates
{
    /// <summary>
    /// The caravan's surroundings: a state set to come takes effect when they are next shown.
    /// </summary>
    public class CaravanEnvironmentStateManager : MonoBehaviour
    {
        private static CaravanEnvironmentStateManager m_instance;
        public static CaravanEnvironmentStateManager Instance { get { return m_instance; } }

        /// <summary>
        /// Static, so a state set while no manager exists waits for Show. Before any call, it holds
        /// the enum's default.
        /// </summary>
        private static EnvironmentStateCaravanType s_pendingState;

        public EnvironmentStateCaravanType State { get; private set; }

        public static void SetPendingState(EnvironmentStateCaravanType a_state)
        {
            s_pendingState = a_state;
        }

        public void Show()
        {
            State = s_pendingState;
            // Show needs ProfileManager.Instance and its profile to be set, and the profile keeps
            // the state as its int value.
            ProfileManager.Instance.Profile.CaravanEnvironmentState = (int)State;
            gameObject.SetActive(true);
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
