/*
 * Base for actions that update an integer. Subclasses supply the target's label and apply Operate
 * to the current value. Operate combines valueB and valueC with SecondOperation, then applies the
 * result with Operation, and OnSetComplete ends the action successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion;


public abstract class SetIntTaskTemplate : ActionTask
{
	// Task info.
	public OperationMethod Operation;
	public abstract string ValueAString { get; }
	public BBParameter<int> valueB;
	public BBParameter<int> valueC;
	public OperationMethod SecondOperation = OperationMethod.Add;


    protected override string info
    {
        get
        {
            string info = ValueAString + OperationTools.GetOperationEqualsString(Operation) + valueB;

            // Adding or subtracting a literal zero changes nothing, so that term is left out of
            // the summary; a blackboard-bound valueC is always shown.
            if (SecondOperation == OperationMethod.Add || SecondOperation == OperationMethod.Subtract)
            {
                if (valueC.useBlackboard == false && valueC == 0 )
                {
                    return info;
                }
            }

            info += OperationTools.GetOperationString(SecondOperation) + valueC;

            return info;
        }
    }

    protected int Operate(int a_value)
    {
        
        // Example: valueB 7 and valueC 2 with Subtract give 5; Operation Set then yields 5
        // whatever the current value was.
        int value = OperationTools.Operate(valueB, valueC, SecondOperation);

        return OperationTools.Operate(a_value, value, Operation);
    }

    /// <summary>
    /// Parameterless completion for subclasses, usable as a callback, that always reports success.
    /// </summary>
    protected void OnSetComplete()
    {
        EndAction(true);
    }

}
