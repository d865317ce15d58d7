/*
 * Moves an objective channel to a given index and ends immediately; with no channel bound, the
 * action only ends.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Set Objective Index"), Category("Challenge/Objectives")]
public class SetObjectiveIndexTask : ActionTask
{
    /// <summary>
    /// Both settings are blackboard parameters, so the channel may resolve to null at run time.
    /// </summary>
    [SerializeField, HideInInspector] public BBParameter<ObjectiveChannel> m_channel = new BBParameter<ObjectiveChannel>();
    [SerializeField, HideInInspector] public BBParameter<int> m_targetIndex = new BBParameter<int>();


    protected sealed override string info
    {
        get
        {
            return "Objective: Set " + m_channel + " index to " + m_targetIndex;

        }
    }

    protected sealed override void OnExecute()
    {


        if (m_channel.value != null)
        {
            m_channel.value.SetIndex( m_targetIndex.value );

        }

        EndAction();
    }
}
