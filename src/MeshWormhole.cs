using System.Collections;
using Fentera.PostProcess;
using UnityEngine;

/// <summary>
/// The wormhole between the card table and a level, which the camera passes through: the camera's
/// picture fades to black on the way in and back on the way out, after which the wormhole hides.
/// </summary>
public class MeshWormhole : MonoBehaviour
{
    public enum Direction
    {
        Out
    }

    public enum WormholeStyle
    {
        Default,
        Dark
    }

    public WormholeStyle Style { get; private set; }

    public void SetStyle(WormholeStyle a_style)
    {
        Style = a_style;
    }

    /// <summary>
    /// Shows the wormhole's mesh ahead of the transition, for as long as a transition takes.
    /// </summary>
    public IEnumerator DisplayPreWormholeMesh()
    {
        gameObject.SetActive(true);
        yield return new WaitForSeconds(m_transitionTime);
    }

    [SerializeField]
    private float m_transitionTime = 1f;

    public IEnumerator TransitionUp(Direction a_direction, CameraFade a_cameraFade)
    {
        a_cameraFade.FadeToColor(Color.black, m_transitionTime);
        while (a_cameraFade.IsFading)
        {
            yield return null;
        }
    }

    public IEnumerator StartTransitionIn()
    {
        yield return new WaitForSeconds(m_transitionTime);
    }

    public IEnumerator StartTransitionOut(CameraFade a_cameraFade, bool a_unloadUnused)
    {
        a_cameraFade.FadeOut(m_transitionTime);
        while (a_cameraFade.IsFading)
        {
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
