using UnityEngine;

/// <summary>
/// Passes on the events of a creature's animations, which its clips send to OnEvent.
/// </summary>
public class AnimatorEvents : MonoBehaviour
{
    public delegate void AnimationEventDelegate(AnimatorEvents a_animatorEvents, AnimationEvent a_animationEvent);

    public AnimationEventDelegate OnAnimationEvent;

    /// <summary>
    /// Those of the animator that the proxy holds.
    /// </summary>
    public static AnimatorEvents Get(AnimatorProxy a_animator)
    {
        return a_animator.GetComponent<AnimatorEvents>();
    }

    private void OnEvent(AnimationEvent a_animationEvent)
    {
        if (OnAnimationEvent != null)
        {
            OnAnimationEvent(this, a_animationEvent);
        }
    }
}
