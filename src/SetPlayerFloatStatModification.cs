/*
 * Float version of a player stat modification. DoOperation applies the configured operation and
 * modifier to an incoming value, then rounds the result per the rounding mode, then clamps it to
 * optional bounds. The operation, modifier and rounding settings are inherited from the generic
 * base; this class adds the bound settings and the float arithmetic.
 */
using Fentera.Modifiers;
using ParadoxNotion.Design;
using System;
using UnityEngine;
using NodeCanvas.Framework;


[Category("Player Stats"), Name("Set Modifications (Float)")]
public class SetPlayerFloatStatModification : SetPlayerStatModification<float>
{
    /// <summary>
    /// Only when true is m_min enforced as a lower bound.
    /// </summary>
    [SerializeField, HideInInspector]
    public BBParameter<bool> m_useMin = new BBParameter<bool>();
    [SerializeField, HideInInspector]
    public BBParameter<float> m_min = new BBParameter<float>();

    /// <summary>
    /// Only when true is m_max enforced as an upper bound.
    /// </summary>
    [SerializeField, HideInInspector]     
    public BBParameter<bool> m_useMax = new BBParameter<bool>();
    [SerializeField, HideInInspector]
    public BBParameter<float> m_max = new BBParameter<float>();




    protected sealed override float DoOperation(float a_value)
    {

        float modified = a_value;

        // Any operation not listed throws NotSupportedException instead of returning the value
        // unchanged.
        switch (m_operation)
        {
            case ModifyNumberAgentTask<StatModification<float>>.Operation.Set:
                modified = m_modifier;
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.Multiply:
                modified *= m_modifier;
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.Add:
                modified += m_modifier;
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.Subtract:
                modified -= m_modifier;
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.Min:
                // Min and Max keep the smaller or larger of value and modifier, so Min acts as a
                // cap, e.g. 8 with Min 5 gives 5.
                modified = Mathf.Min(modified, m_modifier);
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.Max:
                modified = Mathf.Max(modified, m_modifier);
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.AddRatio:
                // Ratio operations scale by the current value: 10 with a modifier of 0.25 becomes
                // 12.5 under AddRatio and 7.5 under SubtractRatio.
                modified += modified * m_modifier;
                break;
            case ModifyNumberAgentTask<StatModification<float>>.Operation.SubtractRatio:
                modified -= modified * m_modifier;
                break;
            default:
                throw new NotSupportedException();
        }

        // Rounding comes before clamping, so the bounds act on the rounded value.
        modified = Round(modified);

        // The lower bound is applied first and the upper bound last, so if min exceeds max the
        // result equals max. Example: 7.5 plus 2.3 is 9.8, Floor gives 9, and a max of 8 returns
        // 8.
        if( m_useMin.value == true )
        {
            modified = Mathf.Max(modified, m_min.value);
        }

        if( m_useMax.value == true )
        {
            modified = Mathf.Min(modified, m_max.value);
        }


        return modified;
    }

    /// <summary>
    /// Maps the rounding mode onto Unity's float rounding. Round uses Mathf.Round, which sends
    /// exact halves to the even neighbour, e.g. 2.5 to 2 and 3.5 to 4. An unknown mode throws
    /// NotSupportedException.
    /// </summary>
    float Round(float a_value)
    {
        switch (m_rounding)
        {
            case ModifyNumberAgentTask<StatModification<float>>.Rounding.None:
                return a_value;
            case ModifyNumberAgentTask<StatModification<float>>.Rounding.Floor:
                return Mathf.Floor(a_value);
            case ModifyNumberAgentTask<StatModification<float>>.Rounding.Ceiling:
                return Mathf.Ceil(a_value);
            case ModifyNumberAgentTask<StatModification<float>>.Rounding.Round:
                return Mathf.Round(a_value);
            default:
                throw new NotSupportedException();
        }
    }
}
