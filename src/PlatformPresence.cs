using System;

/// <summary>
/// The text the platform shows of what the player is doing.
/// </summary>
[Serializable]
public class PlatformPresence
{
    public StringLink String = new StringLink();
}
