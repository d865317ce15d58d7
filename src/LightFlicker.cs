/*
 * Sets a Light's intensity every frame from Time.time, through a sine wave or Perlin noise sped up
 * by FlickerSpeed. The smooth mode interpolates between MinIntensity and MaxIntensity. HardCutoff
 * switches between the two depending on whether the wave or noise is above Cutoff.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightFlicker : MonoBehaviour
{
    public float MinIntensity;
    public float MaxIntensity = 1.0f;
    public float FlickerSpeed = 1.0f;
    [Range(0, 1)]
    public float Cutoff = 0.5f;
    public FlickerStyle Style;
    public bool HardCutoff;

    private Light m_light;

    public enum FlickerStyle
    {
        Sin,
        Noise
    }

    #region MonoBehaviour

    private void Awake()
    {
        m_light = GetComponent<Light>();
    }

    private void Update()
    {
        switch(Style)
        {
            case FlickerStyle.Sin:
                if(HardCutoff)
                {
                    // The sine is remapped from the range -1 to 1 into 0 to 1 so it can be
                    // compared with Cutoff. With Cutoff 0.5, the light stays at MaxIntensity for
                    // about half of each cycle.
                    m_light.intensity = Mathf.Sin(Time.time * FlickerSpeed) * 0.5f + 0.5f > Cutoff ? MaxIntensity : MinIntensity;
                }
                else
                {
                    m_light.intensity = Mathf.Lerp(MinIntensity, MaxIntensity, Mathf.Sin(Time.time * FlickerSpeed) * 0.5f + 0.5f);
                }
                break;
            case FlickerStyle.Noise:
                if (HardCutoff)
                {
                    // The noise is sampled along a single row at y = 0.
                    m_light.intensity = Mathf.PerlinNoise(Time.time * FlickerSpeed, 0.0f) > Cutoff ? MaxIntensity : MinIntensity;
                }
                else
                {
                    m_light.intensity = Mathf.Lerp(MinIntensity, MaxIntensity, Mathf.PerlinNoise(Time.time * FlickerSpeed, 0.0f));
                }
                break;
        }
    
    }

    #endregion
}
