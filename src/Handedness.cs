using System;

/// <summary>
/// How a weapon is held, one bit each so that several can be named at once.
/// </summary>
[Flags]
public enum Handedness
{
    None = 0,
    OneHanded = 1,
    TwoHanded = 2
}
