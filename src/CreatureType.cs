using System;

/// <summary>
/// The factions of creatures, one bit each so that several can be named at once.
/// </summary>
[Flags]
public enum CreatureType
{
    Empire = 1,
    Companion = 2
}
