/*
 * Holds the settings that a lightning strike passes to each light it reaches, exposed as read-only
 * properties over inspector fields.
 */
using UnityEngine;

namespace Fentera.Environment
{
    /// <summary>
    /// A lightning strike's timing and brightness, which the lights it reaches follow.
    /// </summary>
    public class LightningSource : MonoBehaviour
    {
        [SerializeField]
        private float m_strikeTime = 1.0f;
        [SerializeField]
        private float m_strikeLightFlickerSpeed = 10.0f;
        [SerializeField]
        private float m_strikeLightFlickerStrength = 0.0f;
        /// <summary>
        /// By default, the curve runs from 1 at time 0 down to 0 at time 1.
        /// </summary>
        [SerializeField]
        private AnimationCurve m_strikeBrightnessCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));

        public float StrikeTime { get { return m_strikeTime; } }

        public float StrikeLightFlickerSpeed { get { return m_strikeLightFlickerSpeed; } }

        public float StrikeLightFlickerStrength { get { return m_strikeLightFlickerStrength; } }

        public AnimationCurve StrikeBrightnessCurve { get { return m_strikeBrightnessCurve; } }
    }
}
