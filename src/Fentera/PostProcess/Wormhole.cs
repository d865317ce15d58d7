using System.Collections;
using UnityEngine;

namespace Fentera.PostProcess
{
    /// <summary>
    /// The wormhole effect over the picture, run to its middle and then to its end. Progress goes
    /// from 0 to 0.5 at the middle and 1 at the end.
    /// </summary>
    public class Wormhole : MonoBehaviour
    {
        [SerializeField]
        private float m_midFadeTime = 1f;
        [SerializeField]
        private float m_endFadeTime = 1f;

        private float m_progress;

        public float Progress
        {
            get { return m_progress; }
        }

        public IEnumerator StartTransitionToMidFade()
        {
            return Run(0.5f, m_midFadeTime);
        }

        public IEnumerator StartTransitionToEndFade()
        {
            return Run(1f, m_endFadeTime);
        }

        private IEnumerator Run(float a_to, float a_time)
        {
            float from = m_progress;
            for (float time = 0f; time < a_time; time += Time.deltaTime)
            {
                m_progress = Mathf.Lerp(from, a_to, time / a_time);
                yield return null;
            }
            m_progress = a_to;
        }
    }
}
