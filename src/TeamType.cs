using System;

/// <summary>
/// The sides in combat, one bit each so that several can be named at once.
/// </summary>
[Flags]
public enum TeamType
{
    Player = 1,
    Enemy = 2
}
