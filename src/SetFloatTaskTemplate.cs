/*
 * Base for actions that update a float. Subclasses supply the target's label and apply Operate to
 * the current value. Operate combines valueB and valueC with SecondOperation, then applies the
 * result with Operation, and OnSetComplete ends the action successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion;


public abstract class SetFloatTaskTemplate : ActionTask
{
	// Task info.
	public OperationMethod Operation;
	public abstract string ValueAString { get; }
	public BBParameter<float> valueB;
	public BBParameter<float> valueC;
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

    protected float Operate(float a_value)
    {

        // Example: valueB 3 and valueC 2 with Add give 5; Operation Add on a current value of 10
        // then yields 15.
        float value = OperationTools.Operate(valueB, valueC, SecondOperation);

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
