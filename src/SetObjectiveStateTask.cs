/*
 * Sets the state of a channel's current objective and ends immediately. If either the channel or
 * its current objective is null, nothing changes.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Set Objective State"), Category("Challenge/Objectives")]
public class SetObjectiveStateTask : ActionTask
{
    /// <summary>
    /// Fixed per node, while the channel comes from a blackboard parameter.
    /// </summary>
    [SerializeField, HideInInspector] public ObjectiveChannel.Objective.StateType m_state;
    [SerializeField, HideInInspector] public BBParameter<ObjectiveChannel> m_channel = new BBParameter<ObjectiveChannel>();


    protected sealed override string info
    {
        get
        {
            return "Objective: Set " + m_channel + " to " + m_state;

        }
    }

    protected sealed override void OnExecute()
    {


        if (m_channel.value != null)
        {
            // The channel's current objective is read at execution time, so the state applies to
            // whichever objective is active then.
            ObjectiveChannel.Objective objective = m_channel.value.CurrentObjective;

            if (objective != null)
            {
                objective.SetState(m_state);

            }

        }

        EndAction();
    }
}
