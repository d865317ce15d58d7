/// <summary>
/// The display's vertical sync.
/// </summary>
public static class VsyncManager
{
    /// <summary>
    /// While set, frames follow the display's refresh whatever the settings say.
    /// </summary>
    public static bool SyncToRefreshOverrride { get; set; }
}
