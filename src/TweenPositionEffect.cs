/*
 * Each call to Play snaps the object's local position to the start point and starts a Go tween
 * that eases it to the end point over the duration. IsActive is true while that tween has not
 * completed.
 */
using UnityEngine;

/// <summary>
/// Tweens this object's local position from one point to another.
/// </summary>
public class TweenPositionEffect : TweenEffect
{
    [SerializeField]
    private Vector3 m_from;
    [SerializeField]
    private Vector3 m_to;
    [SerializeField]
    private float m_duration = 1.0f;
    [SerializeField]
    private GoEaseType m_easeType = GoEaseType.Linear;

    private GoTween m_tween;

    public override bool IsActive
    {
        get { return m_tween != null && !m_tween.isComplete; }
    }

    public override void Play()
    {
        // Destroying the running tween first keeps two tweens from driving the position at once.
        if (m_tween != null)
        {
            m_tween.destroy();
        }
        transform.localPosition = m_from;
        m_tween = Go.to(transform, m_duration, new GoTweenConfig().localPosition(m_to).setEaseType(m_easeType));
    }
}
