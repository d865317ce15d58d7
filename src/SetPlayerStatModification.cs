/*
 * Base for tasks whose agent is a StatModification<T>: running the task replaces the agent's Diff
 * with DoOperation applied to its current Diff, then ends the action with success.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using UnityEngine;

public abstract class SetPlayerStatModification<T> : ModifyNumberAgentTask<StatModification<T>>
{
    [SerializeField, HideInInspector]
    public Operation m_operation;

    [SerializeField, HideInInspector]
    public Rounding m_rounding;

    [SerializeField, HideInInspector]
    public BBParameter<float> m_modifier = new BBParameter<float>();

    protected abstract T DoOperation(T a_value);

    protected override void OnExecute()
    {
        // A missing agent is skipped, but the action still reports success.
        if (agentObject != null)
        {
            agentObject.Diff = Modify(agentObject);
        }
        EndAction(true);
    }

    private T Modify(StatModification<T> a_agent)
    {
        return DoOperation(a_agent.Diff);
    }
}
