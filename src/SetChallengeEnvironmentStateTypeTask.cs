/*
 * Sets the current challenge's environment state type from a blackboard value and ends
 * immediately. When no challenge instance exists, the value is dropped and the action still ends.
 */
using Fentera.EnvironmentalStates;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Set Challenge Environment State Type"), Category("Challenge")]
public class SetChallengeEnvironmentStateTypeTask : ActionTask
{
    [SerializeField, HideInInspector]
    public BBParameter<EnvironmentStateType> m_environmentStateType = new BBParameter<EnvironmentStateType>();

    protected override string info
    {
        get
        {
            return string.Format("Set Challenge Environment State to {0}", m_environmentStateType);
        }
    }

    protected sealed override void OnExecute()
    {
        Challenge challenge = Challenge.Instance;

        if( challenge != null )
        {
            challenge.EnvironmentStateType = m_environmentStateType.value;
        }

        EndAction();
    }
}
