using System;
using NodeCanvas.Framework;

/// <summary>
/// A float stat made of a base value, an offset and a multiplier, each of which can be set.
/// </summary>
public interface IModifiableFloatStat : IStat<float>
{
    float GetOffset();

    void SetOffset(float a_value, Action<Agent> a_callback, IStatModSource a_source);

    float GetMultiplier();

    void SetMultiplier(float a_value, Action<Agent> a_callback, IStatModSource a_source);
}
