// Stand-in for the GoKit tween plug-in's GoTween and GoTweenConfig: a tween runs its properties from
// their start to their end values over its duration, eased, then completes.
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    internal readonly List<AbstractTweenProperty> m_properties = new List<AbstractTweenProperty>();
    internal GoEaseType m_easeType = GoEaseType.Linear;

    public GoTweenConfig localPosition(Vector3 a_endValue, bool a_isRelative = false)
    {
        return addTweenProperty(new LocalPositionTweenProperty(a_endValue, a_isRelative));
    }

    public GoTweenConfig scale(float a_endValue, bool a_isRelative = false)
    {
        return scale(new Vector3(a_endValue, a_endValue, a_endValue), a_isRelative);
    }

    public GoTweenConfig scale(Vector3 a_endValue, bool a_isRelative = false)
    {
        return addTweenProperty(new ScaleTweenProperty(a_endValue, a_isRelative));
    }

    public GoTweenConfig addTweenProperty(AbstractTweenProperty a_property)
    {
        m_properties.Add(a_property);
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType a_easeType)
    {
        m_easeType = a_easeType;
        return this;
    }
}

public class GoTween
{
    private readonly List<AbstractTweenProperty> m_properties = new List<AbstractTweenProperty>();
    private float m_elapsed;

    internal GoTween(object a_target, float a_duration, GoTweenConfig a_config)
    {
        target = a_target;
        duration = a_duration;
        easeType = a_config.m_easeType;
        foreach (AbstractTweenProperty configured in a_config.m_properties)
        {
            AbstractTweenProperty property = configured.Copy();
            if (property.validateTarget(a_target))
            {
                property.init(this);
                property.prepareForUse();
                m_properties.Add(property);
            }
        }
    }

    public object target { get; private set; }

    public float duration { get; private set; }

    public GoEaseType easeType { get; private set; }

    /// <summary>
    /// Only Go.to is offered, so tweens run from the current values to the given ones.
    /// </summary>
    public bool isFrom
    {
        get { return false; }
    }

    public bool isComplete { get; private set; }

    public void destroy()
    {
        Go.remove(this);
    }

    /// <summary>
    /// Moves the tween on by a_deltaTime; true once it has reached its end.
    /// </summary>
    internal bool Tick(float a_deltaTime)
    {
        m_elapsed = Mathf.Min(m_elapsed + a_deltaTime, duration);
        foreach (AbstractTweenProperty property in m_properties)
        {
            property.tick(m_elapsed);
        }
        isComplete = m_elapsed >= duration;
        return isComplete;
    }
}
