/// <summary>
/// A part of a menu that must be awake before the menu's transitions start, even while its object
/// has never been active. The menu calls Awake each time it shows.
/// </summary>
public interface ITransitionAwake
{
    void Awake();
}
