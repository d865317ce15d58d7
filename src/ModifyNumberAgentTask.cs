using NodeCanvas.Framework;

/// <summary>
/// A task that changes a number held by its agent, by an operation and a rounding that its
/// subclasses apply.
/// </summary>
public abstract class ModifyNumberAgentTask<T> : ActionTask<T> where T : class
{
    public enum Operation
    {
        Set,
        Multiply,
        Add,
        Subtract,
        Min,
        Max,
        AddRatio,
        SubtractRatio,
    }

    public enum Rounding
    {
        None,
        Floor,
        Ceiling,
        Round,
    }
}
