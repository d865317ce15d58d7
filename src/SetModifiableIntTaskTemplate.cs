/*
 * Base for actions that update part of a modifiable integer. Modifiable selects the base, offset
 * or multiplier part for subclasses to target. Operate combines valueB and valueC with
 * SecondOperation, then applies the result to the given value with Operation, and OnSetComplete
 * ends the action successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion;


public abstract class SetModifiableIntTaskTemplate : ActionTask
{
    // Operation Binding.
    public enum ModifiableType
    {
        Base,
        Offset,
        Multiplier,
    }


	// Task info.
    public ModifiableType Modifiable;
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

        // Example: valueB 4 and valueC 1 with Subtract give 3; Operation Add on a current value of
        // 10 then yields 13.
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
