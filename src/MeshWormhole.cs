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
