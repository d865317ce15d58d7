using System;
using NodeCanvas.Framework;

/// <summary>
/// A stat that tasks read and set; the callback runs when the set has played out.
/// </summary>
public interface IStat<T>
{
    bool Active { get; }

    T Get();

    void Set(T a_value, Action<Agent> a_callback, IStatModSource a_source);
}
