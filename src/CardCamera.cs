/*
 * Drives the single on-screen camera by copying pose and field of view from whichever
 * ICameraProperties source is active. Callers push cameras onto a stack with Add and pop them with
 * Remove. Each push, or removal of the top entry, stops any running blend and starts a coroutine.
 * After an optional delay, that coroutine swaps in a CameraBlend between the current source and
 * the target, then makes the target active. Awake seeds the stack with StartCamera, Start finds
 * the UI camera and its parent transform, and LateUpdate writes the active source onto them every
 * frame. WaitForBlend lets coroutines hold until the transition ends.
 */
using Fentera;
using Fentera.Cameras;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardCamera : MonoBehaviour
{
    public GenericAnimatedCamera IntroCamera { get { return m_introCamera; } }
    public GenericAnimatedCamera EndlessIntroCamera { get { return m_endlessIntroCamera; } }

    public AttractCamera AttractCamera { get { return m_attractCamera; } }
    public FixedCamera DeckBuilderCamera { get { return m_deckBuilderCamera; } }
    public FixedCamera DeckBuilderBuildCamera { get { return m_deckBuilderBuildCamera; } }
    public FixedCamera DeckBuilderFillCamera { get { return m_deckBuilderFillCamera; } }
    public FixedCamera MapCamera { get { return m_mapCamera; } }
    public FixedMovementCamera RevealCamera { get { return m_revealCamera; } }
    public FixedCamera CourtCamera { get { return m_courtCamera; } }
    public FixedCamera WheelCamera { get { return m_wheelCamera; } }
    public FixedCamera PendulumCamera { get { return m_pendulumCamera; } }
    public FixedCamera DiceCamera { get { return m_diceCamera; } }
    public FixedCamera DiceSelectCamera { get { return m_diceSelectCamera; } }
    public FixedCamera DiceCardZoomCamera { get { return m_diceCardZoomCamera; } }
    public FixedCamera ChallengeMapCamera { get { return m_challengeMapCamera; } }
    public FixedCamera ExitCombatCamera { get { return m_exitCombatCamera; } }
    public EnterCombatCamera EnterCombatCamera { get { return m_enterCombatCamera; } }
    public EnterCombatCamera EnterCustomisationMapCamera { get { return m_enterCustomisationMapCamera; } }
    public FixedCamera StartCamera { get { return m_startCamera; } }
    public FixedCamera ExitCustomisationMapCamera { get { return m_exitCustomisationMapCamera; } }
    public float EaseDuration
    {
        get { return m_easeDuration; }
        set { m_easeDuration = value; }
    }
    /// <summary>
    /// True only while a blend is running, because Blend puts the CameraBlend in m_activeCamera for
    /// its duration; a blend still waiting out its delay reads false.
    /// </summary>
    public bool IsActiveCameraBlending { get { return m_activeCamera as CameraBlend != null; } }

    public bool UsePlayerCamera { set { m_usePlayerCamera = value; } }

    public string DefaultColorProfile { get { return m_defaultColorProfile; } }

    public ICameraProperties TopCamera
    {
        get
        {
            // Returns null on an empty stack, which happens after RemoveAll or after removing the
            // last entry; the view itself keeps showing m_activeCamera.
            return m_cameraStack.Count > 0 ? m_cameraStack[m_cameraStack.Count - 1] : null;
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so the last instance to wake wins and the property is
    /// null once it is destroyed.
    /// </summary>
    private static CardCamera m_instance;
    public static CardCamera Instance { get { return m_instance; } }

    [SerializeField] private AttractCamera m_attractCamera;

    [SerializeField] private FixedCamera m_deckBuilderCamera;
    [SerializeField] private FixedCamera m_deckBuilderBuildCamera;
    [SerializeField] private FixedCamera m_deckBuilderFillCamera;

    [SerializeField] private FixedCamera m_mapCamera;

    [SerializeField] private FixedMovementCamera m_revealCamera;

    [SerializeField] private FixedCamera m_courtCamera;
    [SerializeField] private FixedCamera m_wheelCamera;
    [SerializeField] private FixedCamera m_pendulumCamera;
    [SerializeField] private FixedCamera m_diceCamera;
    [SerializeField] private FixedCamera m_diceSelectCamera;
    [SerializeField] private FixedCamera m_diceCardZoomCamera;

    [SerializeField] private FixedCamera m_challengeMapCamera;
    [SerializeField] private EnterCombatCamera m_enterCombatCamera;
    [SerializeField] private EnterCombatCamera m_enterCustomisationMapCamera;

    [SerializeField] private FixedCamera m_startCamera;
    [SerializeField] private FixedCamera m_exitCombatCamera;
    [SerializeField] private FixedCamera m_exitCustomisationMapCamera;

    [SerializeField] private float m_easeDuration = 0.5f;
    [SerializeField] private GoEaseType m_easeType = GoEaseType.SineInOut;

    [SerializeField] private GenericAnimatedCamera m_introCamera;
    [SerializeField] private GenericAnimatedCamera m_endlessIntroCamera;

    [SerializeField] private string m_defaultColorProfile;

    private Camera m_camera;
    private Transform m_cameraTransform;
    /// <summary>
    /// The source LateUpdate copies from: a camera on the stack or, mid-transition, the CameraBlend
    /// made by Blend, so it need not equal TopCamera.
    /// </summary>
    private ICameraProperties m_activeCamera;
    private bool m_isBlending;
    private bool m_usePlayerCamera;

    private List<ICameraProperties> m_cameraStack = new List<ICameraProperties>();

    void Awake()
    {
        m_instance = this;
        // StartCamera is both the bottom stack entry and the first active source, so LateUpdate
        // has something to read before any Add.
        m_cameraStack.Add(StartCamera);
        m_activeCamera = StartCamera;
    }

    void Start()
    {
        UICamera _UICam = UI3D.Instance.UICamera;
        // Without a UI camera m_cameraTransform stays null and UpdateCameraProperties does nothing
        // every frame.
        if (!_UICam)
            return;

        m_camera = _UICam.cachedCamera;
        // Pose is later written to the camera's parent, not the camera itself, while field of view
        // goes to the camera.
        m_cameraTransform = _UICam.transform.parent;
    }

    void OnDestroy()
    {
        m_instance = null;
    }

    void LateUpdate()
    {
        UpdateCameraProperties();
    }

    public void Add(ICameraProperties a_camera)
    {
        Add(a_camera, m_easeDuration, 0.0f);
    }

    public void Add(ICameraProperties a_camera, float a_duration)
    {
        Add(a_camera, a_duration, 0.0f);
    }

    public void Add(ICameraProperties a_camera, float a_duration, float a_delay, bool a_useCameraEase = false)
    {
        m_cameraStack.Add(a_camera);
        // StopCurrentBlend stops every coroutine on this component, including earlier blends still
        // waiting on their delay, so only the newest transition runs; the new one starts from
        // m_activeCamera, which may be the interrupted CameraBlend.
        StopCurrentBlend();
        float _duration = a_duration;
        // A negative duration means use m_easeDuration; zero is kept and makes Blend switch at
        // once.
        if (_duration < 0.0f)
            _duration = m_easeDuration;

        // With a_useCameraEase the target's PositionEaseType replaces m_easeType.
        StartCoroutine(Blend(m_activeCamera, a_camera, _duration, m_easeType, a_delay, a_useCameraEase));
    }

    public void Add(ICameraProperties a_camera, float a_duration, float a_delay, Func<float, float, float, float, float> a_easeFunc)
    {
        m_cameraStack.Add(a_camera);
        StopCurrentBlend();
        float _duration = a_duration;
        if (_duration < 0.0f)
            _duration = m_easeDuration;

        StartCoroutine(Blend(m_activeCamera, a_camera, _duration, a_delay, a_easeFunc));
    }

    public void Remove(ICameraProperties a_camera, float a_delay = 0.0f)
    {
        Remove(a_camera, m_easeDuration, a_delay);
    }

    /// <summary>
    /// Removing the top camera blends back to the one beneath it. A camera lower in the stack, or
    /// the only one, is dropped without moving the view.
    /// </summary>
    public void Remove(ICameraProperties a_camera, float a_duration, float a_delay = 0.0f)
    {
        // Only a top entry with another camera below starts a blend, and its target is read before
        // the loop below removes the entry. Unlike Add, a negative duration is passed through, so
        // the switch happens at once after the delay.
        if (m_cameraStack.Count > 1 && m_cameraStack[m_cameraStack.Count - 1] == a_camera)
        {
            StopCurrentBlend();
            StartCoroutine(Blend(m_activeCamera, m_cameraStack[m_cameraStack.Count - 2], a_duration, m_easeType, a_delay));
        }

        // Searching from the top removes only the most recent entry of a camera pushed more than
        // once, e.g. [Start, Map, Map] becomes [Start, Map]; a camera not in the stack leaves it
        // unchanged. The entry leaves at once even when the blend waits on a_delay.
        for (int _cameraIndex = m_cameraStack.Count - 1; _cameraIndex >= 0; --_cameraIndex)
        {
            if (m_cameraStack[_cameraIndex] == a_camera)
            {
                m_cameraStack.RemoveAt(_cameraIndex);
                break;
            }
        }
    }

    public void RemoveAll()
    {
        // Clears every entry, StartCamera included, without stopping a blend or changing
        // m_activeCamera, so the view stays where it is and TopCamera returns null.
        m_cameraStack.Clear();
    }

    private void UpdateCameraProperties()
    {
        if (!m_cameraTransform)
            return;

        if (m_usePlayerCamera)
        {
            // Player mode takes position and rotation from PlayerCamera, but the field of view
            // below still comes from m_activeCamera.
            m_cameraTransform.position = PlayerCamera.Instance.transform.position;
            m_cameraTransform.rotation = PlayerCamera.Instance.transform.rotation;
        }
        else
        {
            m_cameraTransform.position = m_activeCamera.Position;
            m_cameraTransform.rotation = m_activeCamera.Rotation;
        }

        m_camera.fieldOfView = m_activeCamera.FOV;
    }
    
    private IEnumerator Blend(ICameraProperties a_from, ICameraProperties a_to, float a_duration, GoEaseType a_easeType,
        float a_delay, bool a_useCameraEase = false)
    {
        Func<float, float, float, float, float> _easeFunc = !a_useCameraEase ? GoTweenUtils.easeFunctionForType(a_easeType) : 
            GoTweenUtils.easeFunctionForType(a_to.PositionEaseType);

        // Starting the inner routine through StartCoroutine ties it to this component, so
        // StopAllCoroutines in StopCurrentBlend stops it too.
        yield return StartCoroutine(Blend(a_from, a_to, a_duration, a_delay, _easeFunc));
    }

    private IEnumerator Blend(ICameraProperties a_from, ICameraProperties a_to, float a_duration,
        float a_delay, Func<float, float, float, float, float> a_easeFunc)
    {
        if (a_delay > 0.0f)
            yield return new WaitForSeconds(a_delay);

        // Skips the blend when the target is already active or the duration is not positive,
        // leaving only the direct switch below. Refresh runs before Do so the target's values are
        // current when the blend starts.
        if (m_activeCamera != a_to && a_duration > 0.0f)
        {
            CameraBlend _blend = new CameraBlend();
            m_activeCamera = _blend;
            m_isBlending = true;

            a_to.Refresh();
            IEnumerator _blendEnumerator = _blend.Do(a_from, a_to, a_duration, a_easeFunc);
            // Stepping the enumerator here, not as its own coroutine, keeps it inside this
            // routine, so stopping this routine stops the blend too.
            while (_blendEnumerator.MoveNext())
                yield return _blendEnumerator.Current;
        }

        // Reached only if the routine is not stopped first; it ends the transition by making the
        // target the source LateUpdate reads.
        m_activeCamera = a_to;
        m_isBlending = false;
    }

    public void StopCurrentBlend()
    {
        StopAllCoroutines();
        m_isBlending = false;
    }

    public IEnumerator WaitForBlend()
    {
        // Polls once per frame; it returns at once if no blend has started yet, including one
        // still in its delay.
        while (m_isBlending)
            yield return null;
    }
}
