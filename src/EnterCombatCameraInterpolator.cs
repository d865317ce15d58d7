/*
 * Moves its own transform along a Hermite spline toward a target transform and turns it to face
 * the target. Play picks a spline, moves its last node onto the target, builds it and restarts
 * timing. Update then eases rotation over m_lookDuration and position over m_moveDuration, and
 * stops once the move time has passed.
 */
using Fentera;
using Fentera.Cameras;
using System;
using UnityEngine;

public class EnterCombatCameraInterpolator : MonoBehaviour
{
    [SerializeField] private HermiteSpline[] m_splines;
    private HermiteSpline m_spline;

    [SerializeField] private float m_moveDuration = 4.0f;
    [SerializeField] private GoEaseType m_moveEaseType;
    [SerializeField] private float m_lookDuration = 2.0f;
    [SerializeField] private GoEaseType m_lookEaseType;

    private float m_startTime;
    private Transform m_target;
    private Quaternion m_startRot;
    private Func<float, float, float, float, float> m_moveEase;
    private Func<float, float, float, float, float> m_lookEase;

    private void Awake()
    {
        // The rotation at wake is where every look turn starts; Play resets to it.
        m_startRot = transform.rotation;
    }

    public void Play(MapLayout a_layout, MapLayoutSlot a_slot)
    {
        // The slot's grid x is mapped to 0..1 across the spline count, scaled back to an index and
        // rounded up. Any x above 0 on a two-spline setup picks the second spline. x outside the
        // range clamps.
        int _splineIndex = Mathf.CeilToInt(Mathf.InverseLerp(0, m_splines.Length - 1, a_slot.GridPosition.x) * (m_splines.Length - 1));
        Play(a_slot.transform, m_splines[_splineIndex]);
    }

    public void Play(Transform a_targetTransform, HermiteSpline a_spline = null)
    {
        m_spline = a_spline != null ? a_spline : m_splines[0];

        m_target = a_targetTransform;
        // The end node is moved onto the target before Build, so the built curve ends at the
        // target; this changes the spline's own node transform.
        Transform _targetNode = m_spline.Nodes[m_spline.Nodes.Length - 1];
        _targetNode.position = m_target.position;
        _targetNode.rotation = m_target.rotation;

        m_moveEase = GoTweenUtils.easeFunctionForType(m_moveEaseType);
        m_lookEase = GoTweenUtils.easeFunctionForType(m_lookEaseType);

        // Built over m_moveDuration, the same span Update feeds to Evaluate.
        m_spline.Build(m_moveDuration);

        transform.rotation = m_startRot;
        transform.position = m_spline.Evaluate(0.0f);

        m_startTime = Time.time;
    }

    void Update()
    {
        if (m_target != null)
        {
            float _elapsed = Time.time - m_startTime;

            float _lerpTime = _elapsed;

            if (m_lookEase != null)
            {
                // Maps elapsed seconds to a 0 to 1 fraction over m_lookDuration; without an ease,
                // raw seconds go to Slerp, which clamps at 1.
                _lerpTime = m_lookEase(_lerpTime, 0.0f, 1.0f, m_lookDuration);
            }

            if (_elapsed < m_lookDuration)
            {
                // The end rotation is recomputed from the current position each frame, so the turn
                // tracks the moving object while always slerping from m_startRot. After
                // m_lookDuration the rotation is left as last set.
                Quaternion _endRot = Quaternion.LookRotation(m_target.position - this.transform.position, Vector3.up);
                this.transform.rotation = Quaternion.Slerp(m_startRot, _endRot, _lerpTime);
            }

            _lerpTime = _elapsed;

            if (m_moveEase != null)
            {
                // The eased value stays in seconds, 0 to m_moveDuration, matching the Build span.
                _lerpTime = m_moveEase(_elapsed, 0.0f, m_moveDuration, m_moveDuration);
            }

            this.transform.position = m_spline.Evaluate(_lerpTime);

            if (_elapsed >= m_moveDuration)
            {
                // Clearing the target stops all further updates until the next Play.
                m_target = null;
            }
        }
    }
}
