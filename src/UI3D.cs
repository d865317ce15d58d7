/*
 * Root of the 3D UI. It holds the combat camera, light groups, card views, deck builder, fades and
 * wormhole effects, with a static Instance set in Awake and cleared in OnDestroy. The black fade,
 * darken and darken-strip overlays go through TransitionCounters, so nested callers can request
 * them independently. The coroutine helpers start a fade or wormhole step and let the caller yield
 * until it finishes.
 */
using Fentera.Effects;

using UnityEngine;
using System.Collections;

public class UI3D : UI
{
    [SerializeField]
    private UICamera m_uiCamera;
    [SerializeField]
    private Camera m_combatCamera;
    [SerializeField]
    private LightGroup m_defaultLights;
    [SerializeField]
    private LightGroup m_actionLights;
    [SerializeField]
    private Fentera.PostProcess.Wormhole m_wormhole;
    [SerializeField]
    private TransitionCounter m_blackFade;
    [SerializeField]
    private TransitionCounter m_darken;
    [SerializeField]
    private TransitionCounter m_darkenStrip;
    [SerializeField]
    private Transform m_tokenFocusPivot;
    [SerializeField]
    private CardZoom m_cardZoom;
    [SerializeField]
    private CardChoice m_cardChoice;
    [SerializeField]
    private MeshWormhole m_meshWormhole;
    [SerializeField]
    private Fentera.PostProcess.CameraFade m_cameraFade;
    [SerializeField]
    private AdventureDeckBuilder m_adventureDeckBuilder;

    private static UI3D m_instance;
    public static UI3D Instance
    {
        get { return m_instance; }
    }

    public override UICamera UICamera
    {
        get { return m_uiCamera; }
    }

    public Camera CombatCamera
    {
        get { return m_combatCamera; }
    }

    public LightGroup DefaultLights
    {
        get { return m_defaultLights; }
    }

    public LightGroup ActionLights
    {
        get { return m_actionLights; }
    }

    public Transform TokenFocusPivot
    {
        get { return m_tokenFocusPivot; }
    }

    public CardZoom CardZoom
    {
        get { return m_cardZoom; }
    }

    public CardChoice CardChoice
    {
        get { return m_cardChoice; }
    }

    public MeshWormhole Wormhole
    {
        get { return m_meshWormhole; }
    }

    public Fentera.PostProcess.CameraFade UICameraFade
    {
        get { return m_cameraFade; }
    }

    public AdventureDeckBuilder AdventureDeckBuilder
    {
        get { return m_adventureDeckBuilder; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
        // Puts the black fade into its menu-show state as soon as this UI wakes.
        m_blackFade.SetMenuShow();
    }

    private void OnDestroy()
    {
        m_instance = null;
    }

    /// <summary>
    /// Returns a transition delay only when this call changes what is visible; nested calls get 0.
    /// </summary>
    public float FadeToBlack(bool a_tf)
    {
        return m_blackFade.Show(a_tf);
    }

    /// <summary>
    /// Polls once per frame until the fade stops, so yielding on this waits out the whole fade.
    /// </summary>
    public IEnumerator FadeCamera(Fentera.PostProcess.CameraFade a_cameraFade, Color a_colour, float a_time)
    {
        a_cameraFade.FadeToColor(a_colour, a_time);
        while (a_cameraFade.IsFading)
        {
            yield return null;
        }
    }

    public IEnumerator ResetCameraFade(Fentera.PostProcess.CameraFade a_cameraFade, float a_time)
    {
        a_cameraFade.FadeOut(a_time);
        while (a_cameraFade.IsFading)
        {
            yield return null;
        }
    }

    public void ClearCameraFade(Fentera.PostProcess.CameraFade a_cameraFade)
    {
        a_cameraFade.ClearFade();
    }

    public IEnumerator FadeToWormholeMidFade(bool a_tf)
    {
        yield return StartCoroutine(m_wormhole.StartTransitionToMidFade());
    }

    public IEnumerator FadeToWormholeEndFade(bool a_tf)
    {
        yield return StartCoroutine(m_wormhole.StartTransitionToEndFade());
    }

    /// <summary>
    /// The wormhole object is switched on before its upward transition is started and awaited.
    /// </summary>
    public IEnumerator BeginWormholeTransition(MeshWormhole.Direction a_direction, Fentera.PostProcess.CameraFade a_currentFadeCamera)
    {
        m_meshWormhole.gameObject.SetActive(true);
        yield return StartCoroutine(m_meshWormhole.TransitionUp(a_direction, a_currentFadeCamera));
    }

    public IEnumerator FadeMeshWormholeIn()
    {
        yield return StartCoroutine(m_meshWormhole.StartTransitionIn());
    }

    public IEnumerator FadeMeshWormholeOut(Fentera.PostProcess.CameraFade a_currentFadeCamera, bool a_unloadUnused = false)
    {
        yield return StartCoroutine(m_meshWormhole.StartTransitionOut(a_currentFadeCamera, a_unloadUnused));
    }

    /// <summary>
    /// Darken and DarkenStrip return no delay; their counters pair show and hide requests the same
    /// way as the black fade.
    /// </summary>
    public void Darken(bool a_tf)
    {
        m_darken.Show(a_tf);
    }

    public void DarkenStrip(bool a_tf)
    {
        m_darkenStrip.Show(a_tf);
    }
}
