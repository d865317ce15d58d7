using System;

/// <summary>
/// Marks an enum field whose values are flags, so that several can be chosen.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumFlagAttribute : Attribute
{
}
