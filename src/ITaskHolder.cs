using System.Collections.Generic;
using NodeCanvas.Framework;

/// <summary>
/// Something that holds tasks, such as a list of actions run as one.
/// </summary>
public interface ITaskHolder
{
    IEnumerable<Task> Tasks { get; }
}
