/// <summary>
/// The two-way inputs that the game reads.
/// </summary>
public enum InputAxis
{
    Move
}
