/*
 * Effect controller that plays an optional TweenEffect each time it is enabled, and reports done
 * only once the tween is absent or inactive and the base controller is done; TweenEffect is the
 * abstract contract for such tweens.
 */
using UnityEngine;

public class TweenController : EffectController
{
    [SerializeField]
    private TweenEffect m_tween;

    public override bool IsDone
    {
        get
        {
            return (m_tween == null || !m_tween.IsActive) && base.IsDone;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (m_tween != null)
        {
            m_tween.Play();
        }
    }

    public override EffectChannel Channel()
    {
        return EffectChannel.Visual;
    }
}

public abstract class TweenEffect : MonoBehaviour
{
    public abstract bool IsActive { get; }

    public abstract void Play();
}
