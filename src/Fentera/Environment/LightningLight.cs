/*
 * Brightens a Light during a lightning strike and then restores it. Each light registers with
 * LightningManager while enabled. StartStrikeLighting takes a LightningSource and runs a coroutine
 * that raises intensity over the source's StrikeTime, following its StrikeBrightnessCurve plus
 * Perlin flicker. At the end the coroutine puts back the intensity it started from.
 */
using System.Collections;
using UnityEngine;

namespace Fentera.Environment
{
    [RequireComponent(typeof(Light))]
    public class LightningLight : MonoBehaviour
    {
        private Light m_light;
        private LightningSource m_currentSource;
        private Coroutine m_strike;
        /// <summary>
        /// Intensity at the start of the running strike, or null when no strike runs. A restart
        /// reads it to undo a strike that was stopped midway.
        /// </summary>
        private float? m_originalLightIntensity;

        [SerializeField]
        [RangeAttribute(0, 30)]
        private float m_strikeLightIntensity = 1;
        public float StrikeLightIntensity
        {
            get
            {
                return m_strikeLightIntensity;
            }
            set
            {
                m_strikeLightIntensity = value;
            }
        }
        #region MonoBehaviour

        private void OnEnable()
        {
            // m_light is fetched before the light registers, so it is set whenever the manager
            // holds this light.
            m_light = GetComponent<Light>();
            LightningManager.AddLight(this);
        }

        private void OnDisable()
        {
            LightningManager.RemoveLight(this);
        }

        #endregion

        /// <summary>
        /// A new strike while one runs stops it and puts back the intensity it began from, so the
        /// new one starts from there.
        /// </summary>
        public void StartStrikeLighting(LightningSource a_source)
        {
            if (m_strike != null)
            {
                base.StopCoroutine(m_strike);
            }
            if (m_originalLightIntensity != null)
            {
                m_light.intensity = m_originalLightIntensity.Value;
            }
            m_currentSource = a_source;
            m_strike = base.StartCoroutine(ProcessStrikeLighting());
        }

        private IEnumerator ProcessStrikeLighting()
        {
            // Without a light or a source the coroutine ends before recording an intensity.
            if (m_light == null || m_currentSource == null)
            {
                yield break;
            }

            m_originalLightIntensity = m_light.intensity;
            float originalLightIntensity = m_light.intensity;
            // The peak is the starting intensity plus StrikeLightIntensity. For example, 0.5 and 1
            // give 1.5.
            float maxLightIntensity = m_light.intensity + StrikeLightIntensity;

            float strikeTime = m_currentSource != null ? m_currentSource.StrikeTime : 5;

            float elapsedTime = 0.0f;

            while (elapsedTime < strikeTime)
            {
                // Leaving here leaves the light at its current intensity with
                // m_originalLightIntensity still set, and the next StartStrikeLighting restores
                // from it.
                if (m_light == null || m_currentSource == null)
                {
                    yield break;
                }

                float alpha = elapsedTime / strikeTime;

                float perlinNoise = Mathf.PerlinNoise(Time.time * m_currentSource.StrikeLightFlickerSpeed, 0.0f);
                // Noise in the range 0 to 1 maps to -strength to +strength. For example, curve
                // 0.5, strength 0.2 and noise 0.75 give 0.5 + 0.1 = 0.6, so intensity sits 60% of
                // the way from start to peak.
                perlinNoise = Mathf.Lerp(-m_currentSource.StrikeLightFlickerStrength, m_currentSource.StrikeLightFlickerStrength, perlinNoise);

                m_light.intensity = Mathf.Lerp(originalLightIntensity, maxLightIntensity, Mathf.Clamp01(m_currentSource.StrikeBrightnessCurve.Evaluate(alpha) + perlinNoise));

                elapsedTime += Time.deltaTime;
                yield return null;
            }

            if (m_light != null)
            {
                m_light.intensity = originalLightIntensity;
            }
            // Clearing the value marks that no strike is running, so a later start has nothing to
            // undo.
            m_originalLightIntensity = null;
        }
    }
}
