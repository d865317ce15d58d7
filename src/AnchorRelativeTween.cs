/*
 * Tweens the relative value of a UIRect.AnchorPoint towards a fixed end value; for a from-tween it
 * runs from that end value back to the current one. prepareForUse fixes the start value and the
 * difference, and each tick eases elapsed time into a 0–1 fraction and writes start plus
 * difference times that fraction.
 */
using UnityEngine;

public class AnchorRelativeTween : AbstractTweenProperty
{
  private UIRect.AnchorPoint m_target = null;

  private readonly float m_originalEndValue = 0.0f;
  private float m_startValue = 0.0f;
  private float m_endValue = 0.0f;
  private float m_diffValue = 0.0f;

  public AnchorRelativeTween( float a_endValue, bool a_isRelative = false ) : base( a_isRelative )
  {
    m_originalEndValue = a_endValue;
  }

  public override bool validateTarget( object target )
  {
    return target is UIRect.AnchorPoint;
  }

  public override void init( GoTween owner )
  {
    var anchorPoint = owner.target as UIRect.AnchorPoint;
    if ( anchorPoint != null )
    {
      m_target = anchorPoint;
    }

    base.init( owner );
  }

  public override void prepareForUse()
  {
    m_endValue = m_originalEndValue;

    if ( _ownerTween.isFrom )
    {
      m_startValue = m_endValue;
      m_endValue = m_target.relative;
    }
    else
    {
      m_startValue = m_target.relative;
    }

    // In relative mode the end value acts as an offset, so start 2 with end 3 tweens from 2 to 5.
    if ( _isRelative && !_ownerTween.isFrom )
    {
      m_diffValue = m_endValue;
    }
    else
    {
      m_diffValue = m_endValue - m_startValue;
    }
  }

  public override void tick( float totalElapsedTime )
  {
    float easedProgress = _easeFunction( totalElapsedTime, 0.0f, 1.0f, _ownerTween.duration );
    float newValue = m_startValue + m_diffValue * easedProgress;

    m_target.relative = newValue;
  }
}
