/*
 * Fades share their fields: each Fade call takes the current amount as its start, stores the
 * target and duration and resets the elapsed time, and Update then moves the amount toward the
 * target each frame while elapsed is below duration.
 */
using UnityEngine;

namespace Fentera.PostProcess
{
    /// <summary>
    /// Fades a camera's picture to a colour and back over time. Amount is how far the colour covers
    /// the picture, from 0 to 1.
    /// </summary>
    public class CameraFade : MonoBehaviour
    {
        private Color m_colour = Color.black;
        private float m_amount;
        private float m_from;
        private float m_to;
        private float m_duration;
        private float m_elapsed;

        public Color Colour
        {
            get { return m_colour; }
        }

        public float Amount
        {
            get { return m_amount; }
        }

        public bool IsFading
        {
            get { return m_elapsed < m_duration; }
        }

        public void FadeToColor(Color a_colour, float a_time)
        {
            m_colour = a_colour;
            Fade(1f, a_time);
        }

        public void FadeOut(float a_time)
        {
            Fade(0f, a_time);
        }

        public void ClearFade()
        {
            Fade(0f, 0f);
        }

        private void Fade(float a_to, float a_time)
        {
            // Starting from the present amount lets a new fade interrupt one partway, say at 0.5,
            // without a jump.
            m_from = m_amount;
            m_to = a_to;
            m_duration = a_time;
            m_elapsed = 0f;
            if (a_time <= 0f)
            {
                m_amount = a_to;
            }
        }

        private void Update()
        {
            if (IsFading)
            {
                m_elapsed += Time.deltaTime;
                // Lerp clamps the fraction at 1, so a last frame that overshoots, such as 0.52 of
                // 0.5 seconds, lands exactly on the target.
                m_amount = Mathf.Lerp(m_from, m_to, m_elapsed / m_duration);
            }
        }
    }
}
