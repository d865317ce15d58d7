/// <summary>
/// Something that runs its own tasks with a card processor.
/// </summary>
public interface ICardProcessorOwner
{
    CardProcessor CardProcessor { get; }
}
