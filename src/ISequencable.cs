using System;

/// <summary>
/// One step of a Sequence: Begin starts it and calls back when it is done.
/// </summary>
public interface ISequencable
{
    void Begin(Action a_callback);
    bool IsValid();
}
