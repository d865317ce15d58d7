using System;

/// <summary>
/// The debug menu category that a debug entry is listed under.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
public class DebugCategoryAttribute : Attribute
{
    public DebugCategoryAttribute(string a_category)
    {
    }
}
