using System;
using UnityEngine;

/// <summary>
/// A named time of the AI that depends on how much power its team has in the fight.
/// </summary>
[Serializable]
public class AITimer
{
    public string id;

    [SerializeField]
    private AnimationCurve m_timeByPower = AnimationCurve.Linear(0f, 1f, 1f, 1f);

    public float GetTime(float a_power)
    {
        return m_timeByPower.Evaluate(a_power);
    }
}
