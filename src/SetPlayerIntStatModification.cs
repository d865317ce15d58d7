/*
 * Rewrites the Diff of an int StatModification agent. The old Diff is combined with a float
 * modifier by the chosen operation and rounded back to int by the chosen rounding mode. It is then
 * optionally clamped to a minimum and a maximum.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using UnityEngine;

[Category("Player Stats")]
[Name("Set Modifications (Int)")]
public class SetPlayerIntStatModification : SetPlayerStatModification<int> {

    /// <summary>
    /// Each bound is applied only when its matching use flag is true, and it is compared with the
    /// already rounded int.
    /// </summary>
    [SerializeField, HideInInspector]
    public BBParameter<bool> m_useMin = new BBParameter<bool>();

    [SerializeField, HideInInspector]
    public BBParameter<int> m_min = new BBParameter<int>();

    [SerializeField, HideInInspector]
    public BBParameter<bool> m_useMax = new BBParameter<bool>();

    [SerializeField, HideInInspector]
    public BBParameter<int> m_max = new BBParameter<int>();

    /// <summary>
    /// Works in float so multiply and ratio results keep their fractions until Round; e.g. Diff 10
    /// with AddRatio 0.25 gives 12.5, which None or Floor turn into 12, Ceiling into 13 and Round
    /// into 12.
    /// </summary>
    protected override int DoOperation(int a_value)
    {
        float value = a_value;
        switch (m_operation)
        {
            case Operation.Set:
                value = m_modifier;
                break;
            case Operation.Multiply:
                value *= m_modifier;
                break;
            case Operation.Add:
                value += m_modifier;
                break;
            case Operation.Subtract:
                value -= m_modifier;
                break;
            case Operation.Min:
                value = Mathf.Min(value, m_modifier);
                break;
            case Operation.Max:
                value = Mathf.Max(value, m_modifier);
                break;
            case Operation.AddRatio:
                value += value * m_modifier;
                break;
            case Operation.SubtractRatio:
                value -= value * m_modifier;
                break;
            default:
                // An operation outside the listed cases throws instead of returning the input.
                throw new System.NotSupportedException();
        }

        int finalValue = Round(value);

        // The minimum is applied before the maximum, so when both are on and m_min exceeds m_max
        // the result is m_max.
        if (m_useMin.value)
        {
            finalValue = Mathf.Max(finalValue, m_min.value);
        }
        if (m_useMax.value)
        {
            finalValue = Mathf.Min(finalValue, m_max.value);
        }
        return finalValue;
    }

    private int Round(float a_value)
    {
        switch (m_rounding)
        {
            case Rounding.None:
                // The cast truncates toward zero, so -2.5 becomes -2 here while Floor gives -3.
                return (int)a_value;
            case Rounding.Floor:
                return Mathf.FloorToInt(a_value);
            case Rounding.Ceiling:
                return Mathf.CeilToInt(a_value);
            case Rounding.Round:
                // Mathf.RoundToInt sends exact halves to the even integer, so 12.5 becomes 12 and
                // 13.5 becomes 14.
                return Mathf.RoundToInt(a_value);
            default:
                throw new System.NotSupportedException();
        }
    }
}
