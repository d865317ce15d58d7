/// <summary>
/// The cheats of the debug menu.
/// </summary>
public static class DebugMenu_Cheats
{
    /// <summary>
    /// When above 0, the result of every D100 roll.
    /// </summary>
    public static int D100;

    /// <summary>
    /// Lets the player move to any slot of the map.
    /// </summary>
    public static bool FreeRoam;

    /// <summary>
    /// Completes every spice without running its action.
    /// </summary>
    public static bool SkipSpices;

    /// <summary>
    /// Keeps scores from being sent to the platform.
    /// </summary>
    public static bool DisablePointUploading;
}
