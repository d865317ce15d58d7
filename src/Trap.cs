/// <summary>
/// The traps of a level.
/// </summary>
public static class Trap
{
    /// <summary>
    /// Whether the level being played has traps.
    /// </summary>
    public static bool LevelHasTraps { get; set; }
}
