/// <summary>
/// The cheats of the debug menu.
/// </summary>
public static class DebugMenu_Cheats
{
    /// <summary>
    /// When above 0, the result of every D100 roll.
    /// </summary>
    public static int D100;
}
