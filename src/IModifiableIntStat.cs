using System;
using NodeCanvas.Framework;

/// <summary>
/// The integer view of a stat made of a base value, an offset and a multiplier.
/// </summary>
public interface IModifiableIntStat : IStat<int>
{
    int GetOffset();

    void SetOffset(int a_value, Action<Agent> a_callback, IStatModSource a_source);

    int GetMultiplier();

    void SetMultiplier(int a_value, Action<Agent> a_callback, IStatModSource a_source);
}
