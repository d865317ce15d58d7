using System;

/// <summary>
/// Shows an enum field as a set of flags in the editor.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumFlagAttribute : Attribute
{
}
