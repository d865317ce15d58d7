using System;
using UnityEngine;

/// <summary>
/// A reference to a rule change, as a task's agent.
/// </summary>
[Serializable]
public class RuleChangeLink
{
    [SerializeField]
    private RuleChange m_ruleChange;

    public RuleChangeLink(RuleChange a_ruleChange)
    {
        m_ruleChange = a_ruleChange;
    }

    public RuleChange Resolve()
    {
        return m_ruleChange;
    }

    public override string ToString()
    {
        return m_ruleChange == null ? "None" : m_ruleChange.name;
    }
}
