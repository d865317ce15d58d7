// Stand-in for the GoKit tween plug-in's AbstractTweenProperty: one tweened value. A tween checks its
// target with validateTarget, then calls init and prepareForUse when it starts, and tick with the time
// elapsed each frame.
using System;
using UnityEngine;

public abstract class AbstractTweenProperty
{
    protected bool _isRelative;
    protected GoTween _ownerTween;
    protected Func<float, float, float, float, float> _easeFunction;

    public AbstractTweenProperty(bool a_isRelative = false)
    {
        _isRelative = a_isRelative;
    }

    public virtual bool validateTarget(object a_target)
    {
        return true;
    }

    public virtual void init(GoTween a_owner)
    {
        _ownerTween = a_owner;
        _easeFunction = GoTweenUtils.easeFunctionForType(a_owner.easeType);
    }

    public abstract void prepareForUse();

    public abstract void tick(float a_totalElapsedTime);

    /// <summary>
    /// A config may start many tweens, so each tween runs a copy of its properties.
    /// </summary>
    internal AbstractTweenProperty Copy()
    {
        return (AbstractTweenProperty)MemberwiseClone();
    }
}

/// <summary>
/// A Transform's local position; the base of the Transform's other vector properties.
/// </summary>
internal class LocalPositionTweenProperty : AbstractTweenProperty
{
    private readonly Vector3 m_endValue;
    private Transform m_target;
    private Vector3 m_startValue;
    private Vector3 m_diffValue;

    public LocalPositionTweenProperty(Vector3 a_endValue, bool a_isRelative) : base(a_isRelative)
    {
        m_endValue = a_endValue;
    }

    protected virtual Vector3 Get(Transform a_target)
    {
        return a_target.localPosition;
    }

    protected virtual void Set(Transform a_target, Vector3 a_value)
    {
        a_target.localPosition = a_value;
    }

    public override bool validateTarget(object a_target)
    {
        return a_target is Transform;
    }

    public override void prepareForUse()
    {
        m_target = (Transform)_ownerTween.target;
        m_startValue = Get(m_target);
        m_diffValue = _isRelative ? m_endValue : m_endValue - m_startValue;
    }

    public override void tick(float a_totalElapsedTime)
    {
        float t = _easeFunction(a_totalElapsedTime, 0f, 1f, _ownerTween.duration);
        Set(m_target, m_startValue + m_diffValue * t);
    }
}

/// <summary>
/// A Transform's local scale.
/// </summary>
internal class ScaleTweenProperty : LocalPositionTweenProperty
{
    public ScaleTweenProperty(Vector3 a_endValue, bool a_isRelative) : base(a_endValue, a_isRelative)
    {
    }

    protected override Vector3 Get(Transform a_target)
    {
        return a_target.localScale;
    }

    protected override void Set(Transform a_target, Vector3 a_value)
    {
        a_target.localScale = a_value;
    }
}
