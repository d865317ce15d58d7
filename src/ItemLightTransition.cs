/*
 * Sets the Light to full intensity on Awake and holds it for FadeTime seconds. It then fades the
 * light linearly to zero over another FadeTime and destroys the whole GameObject.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class ItemLightTransition : MonoBehaviour
{
    private Light m_light;

    private const float DestroyTime = 3.0f;
    private const float FadeTime = 1.5f;
    private const float LightFullIntensity = 3.0f;

    #region MonoBehaviour

    private void Awake()
    {
        m_light = GetComponent<Light>();

        m_light.intensity = LightFullIntensity;
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(FadeTime);
        StartCoroutine(FadeAndDestroy(FadeTime));
    }

    #endregion

    private IEnumerator FadeAndDestroy(float a_fadeTime)
    {
        float fadeTimeLeft = a_fadeTime;
        float invFade = 1.0f / a_fadeTime;

        while (fadeTimeLeft > 0)
        {
            // For example, with 0.75 s left of the 1.5 s fade, 0.75 * (1 / 1.5) = 0.5, so
            // intensity is 1.5.
            float fadePercentage = fadeTimeLeft * invFade;
            m_light.intensity = LightFullIntensity * fadePercentage;
            fadeTimeLeft -= Time.deltaTime;
            yield return null;
        }

        // The loop can end slightly above zero, so the light is forced fully off before
        // destruction.
        m_light.intensity = 0;

        Destroy(this.gameObject);
    }
}
