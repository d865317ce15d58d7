/// <summary>
/// The action that takes the player out of a level; the level's end waits until it is done.
/// </summary>
public interface IActionLevelOut
{
    bool IsDone { get; }
}
