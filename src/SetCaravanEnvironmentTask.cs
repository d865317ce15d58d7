/*
 * Hands a caravan environment state to the caravan state manager as its pending state, then ends
 * the action immediately.
 */
using Fentera.EnvironmentalStates;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

[Name("Set Caravan Environment"), Category("Caravan")]
public class SetCaravanEnvironmentTask : ActionTask
{
    public BBParameter< EnvironmentStateCaravanType > m_caravanEnvironment;




    //-- Property Overrides ---------------------------------------------------------------------------------------------------------------
    protected sealed override string info
    {
        get
        {
            string info = base.info;

            // The summary appends the parameter's text to the base task info.
            info += "\nSet Caravan state to " + m_caravanEnvironment;

            return info;

        }
    }



    //-- NodeCanvas.ActionTask Overrides ---------------------------------------------------------------------------------------------------------------
    protected sealed override void OnExecute()
    {
        base.OnExecute();


        // The BBParameter itself is passed, relying on its implicit conversion to the state type
        // to supply the current value.
        CaravanEnvironmentStateManager.SetPendingState( m_caravanEnvironment );

        EndAction();
    }



}
