using System;

/// <summary>
/// Marks a static property or method as an entry of the debug menu, with its name and description.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
public class DebugAttribute : Attribute
{
    public DebugAttribute(string a_name, string a_description)
    {
    }
}
