using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fentera.EnvironmentalStates
{
    /// <summary>
    /// The scene of the level's environment state, loaded alongside the level.
    /// </summary>
    public class EnvironmentStateManager : MonoBehaviour
    {
        private static EnvironmentStateManager m_instance;
        public static EnvironmentStateManager Instance { get { return m_instance; } }

        [SerializeField]
        private string m_stateScene;

        /// <summary>
        /// Unloads the state's scene; null when none is loaded.
        /// </summary>
        public AsyncOperation UnloadStateScene()
        {
            return SceneManager.GetSceneByName(m_stateScene).isLoaded ? SceneManager.UnloadSceneAsync(m_stateScene) : null;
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
