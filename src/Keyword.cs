/// <summary>
/// The keywords that a task can report of itself, such as the stat it changes.
/// </summary>
public enum Keyword
{
    Defence,
    Food,
    Gold,
    Health,
    MaxHealth,
    MapReveal,
    Chance,
}
