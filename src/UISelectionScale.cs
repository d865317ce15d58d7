/*
 * Scales a target transform when its UISelectable is hovered or unhovered. Each direction has its
 * own TweenData. A positive duration animates the scale with GoKit. A zero or negative duration
 * snaps it.
 */
using UnityEngine;

[RequireComponent(typeof(UISelectable))]
public class UISelectionScale : MonoBehaviour
{
    [SerializeField] private Transform m_target;
    [SerializeField] private TweenData m_hover;
    [SerializeField] private TweenData m_unhover;

    private GoTween m_tween;

    private void Awake()
    {
        UISelectable selectable = GetComponent<UISelectable>();
        selectable.OnHoverEvent += OnHovered;

        // Starts at the unhovered scale so the first hover has a known base.
        Snap(false);
    }

    private void OnHovered(UISelectable a_selectable, bool a_hovered)
    {
        TweenData data = a_hovered ? m_hover : m_unhover;

        // A duration of 0 or less skips the tween and snaps straight to the end scale.
        if (data.Duration > 0f)
        {
            // Destroys the running tween first, so a quick hover-unhover does not leave two tweens
            // driving the same scale.
            if (m_tween != null)
                m_tween.destroy();

            // Scales to an absolute (non-relative) end value, from whatever scale the target has
            // now.
            m_tween = Go.to(m_target, data.Duration, new GoTweenConfig()
                .scale(data.To, false)
                .setEaseType(data.EaseType));
        }
        else
            Snap(a_hovered);
    }

    private void Snap(bool a_hovered)
    {
        // Stops any tween in progress so it cannot overwrite the snapped scale on its next frame.
        if (m_tween != null)
            m_tween.destroy();

        if (a_hovered)
            m_target.localScale = m_hover.To;
        else
            m_target.localScale = m_unhover.To;
    }

    /// <summary>
    /// Describes one scale animation: the end scale, its length in seconds (default 0.1) and its
    /// easing.
    /// </summary>
    [System.Serializable]
    public class TweenData
    {
        public Vector3 To = Vector3.one;
        public float Duration = 0.1f;
        public GoEaseType EaseType = GoEaseType.QuintInOut;
    }
}
