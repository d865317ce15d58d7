/*
 * Shows an hourglass whose sand model follows a static progress value, or swaps in
 * m_oroborousContainer while the current challenge is scored. Progress and HasSand are static, so
 * any code can set them without a reference. Each setter fires the private UpdateSandRequired
 * event, which enabled controllers subscribe to in OnEnable and leave in OnDisable. Enabling also
 * refreshes at once, so a controller enabled after a change still shows the current state.
 */
using UnityEngine;
using System;

namespace Fentera.Environment
{
    public class HourglassController : MonoBehaviour
    {
        /// <summary>
        /// Starts at 1. The setter clamps it to the range 0 to 1.
        /// </summary>
        private static float s_progress = 1;
        private static bool s_hasSand = true;

        [SerializeField]
        private GameObject m_hourglassContainer;
        [SerializeField]
        private GameObject m_oroborousContainer;
        [SerializeField]
        private GameObject[] m_sandVariations;

        private static HourglassController m_instance;
        public static HourglassController Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Holds the UpdateSand handler of each enabled controller, and is null when no controller
        /// is enabled.
        /// </summary>
        private static System.Action UpdateSandRequired;

        public static float Progress
        {
            get
            {
                return s_progress;
            }
            set
            {
                s_progress = Mathf.Clamp01(value);
                if (UpdateSandRequired != null)
                {
                    UpdateSandRequired();
                }
            }
        }

        public static bool HasSand
        {
            get
            {
                return s_hasSand;
            }
            set
            {
                // Unlike the property on EnvironmentEffectController, neither setter here checks
                // for a change, so every assignment triggers a refresh.
                s_hasSand = value;
                if (UpdateSandRequired != null)
                {
                    UpdateSandRequired();
                }
            }
        }        

        #region MonoBehaviour

        private void Awake()
        {
            m_instance = this;
        }

        private void OnDestroy()
        {
            m_instance = null;
        }

        private void OnEnable()
        {
            UpdateSandRequired += UpdateSand;
            UpdateSand();
        }

        private void OnDisable()
        {
            UpdateSandRequired -= UpdateSand;
        }

        #endregion
        private void UpdateHourglassType()
        {
            // When there is no Challenge instance, the plain hourglass is shown.
            if(Challenge.Instance != null && Challenge.Instance.IsScored)
            {
                m_hourglassContainer.gameObject.SetActive(false);
                m_oroborousContainer.gameObject.SetActive(true);
            }
            else
            {
                m_hourglassContainer.gameObject.SetActive(true);
                m_oroborousContainer.gameObject.SetActive(false);
            }
        }

        private void UpdateSand()
        {
            UpdateHourglassType();

            // With no variations assigned, only the container choice is updated.
            if (m_sandVariations == null || m_sandVariations.Length == 0)
            {
                return;
            }

            // Truncation picks the variation. For example, with 5 variations and progress 0.6, (5
            // - 1) * 0.6 = 2.4 gives index 2, and only progress 1 reaches the last index.
            int selectionIndex = (int)((m_sandVariations.Length - 1) * s_progress);

            for (int i = 0; i < m_sandVariations.Length; ++i)
            {
                if (m_sandVariations[i] != null)
                {
                    // All other variations are hidden. HasSand false hides every variation, and
                    // null slots are skipped.
                    m_sandVariations[i].SetActive(i == selectionIndex && HasSand);
                }
            }
        }
    }
}
