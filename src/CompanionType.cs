using System;

/// <summary>
/// The kinds of companion, as flags.
/// </summary>
[Flags]
public enum CompanionType
{
    None = 0
}
