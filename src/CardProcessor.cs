using NodeCanvas.Framework;

/// <summary>
/// Runs the tasks of a card or of another owner that is itself the tasks' owner system.
/// </summary>
public class CardProcessor
{
    /// <summary>
    /// Called each frame by its owner. The owners here run their tasks as they are applied, so
    /// there is nothing pending to step.
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// The card whose tasks these are, or null when their owner is not a card.
    /// </summary>
    public static Card GetOwnerCard(ITaskSystem a_system)
    {
        return GetOwner<Card>(a_system);
    }

    public static T GetOwner<T>(ITaskSystem a_system) where T : class
    {
        return a_system as T;
    }
}
