using System;

/// <summary>
/// Marks a task's field whose own BBParameters are bound to the task's blackboard along with the
/// task's.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class IncludeParseVariablesAttribute : Attribute
{
}
