using NodeCanvas.Framework;
using System;
using UnityEngine;

/// <summary>
/// Stat that represents a value
/// </summary>
public abstract class ModifiableFloatStat : Stat<ModifiableFloat>, IModifiableFloatStat, IModifiableIntStat
{
    /// <summary>
    /// Class structure for set offset sequencable
    /// </summary>
    public class SetOffsetSequencable : ISequencable
    {
        private ModifiableFloatStat m_stat;
        private float m_value;
        private IStatModSource m_source;

        public SetOffsetSequencable(ModifiableFloatStat a_stat, float a_value, IStatModSource a_source)
        {
            m_stat = a_stat;
            m_value = a_value;
            m_source = a_source;
        }

        /// <summary>
        /// Begin the event based on the data passed to the sequencable
        /// </summary>
        public void Begin(Action a_callback)
        {
            // The callback is invoked unconditionally when SetOffset completes, so Begin must be
            // given a non-null callback.
            m_stat.SetOffset(m_value, a => { a_callback(); }, m_source);
        }

        /// <summary>
        /// Returns true if the sequencable contains valid data for the event being set
        /// </summary>
        public bool IsValid()
        {
            return true;
        }
    }

    /// <summary>
    /// The value of a stat is a modifiable float
    /// </summary>
    override protected ModifiableFloat Value   // cannot be private or value cannot be baseclass set
    {
        get { return base.Value; }
        set
        {
            // The first assignment stores the object itself. Later ones keep the existing instance
            // and solve for the base value that yields the assigned total at the current offset
            // and multiplier: total 12, multiplier 2, offset 1 gives base 5.
            if (Value != null)
            {
                float newValue = 1.0f;

                float multiplier = GetMultiplier();

                // With a zero multiplier the base falls back to 1 minus the offset.
                if (multiplier != 0.0f)
                {
                    newValue = value / GetMultiplier();
                }

                newValue -= GetOffset();

                Value.BaseValue = newValue;

                OnChanged();
            }
            else
            {
                base.Value = value;
            }
        }
    }

    /// <summary>
    /// Get the base value of the stat
    /// </summary>
    public float BaseValue
    {
        get { return Value.BaseValue; }
    }

    /// <summary>
    /// Get the difference between the stat and the passed in value
    /// </summary>
    override protected ModifiableFloat GetDiff(ModifiableFloat a_in)
    {
        return ((float)a_in - Value);
    }

    /// <summary>
    /// Get the change type for the given diff
    /// </summary>
    override protected ChangeType GetChangeType(ModifiableFloat a_diff)
    {
        if ((float)a_diff > 0.0f)
        {
            return ChangeType.Increase;
        }
        else if ((float)a_diff < 0.0f)
        {
            return ChangeType.Decrease;
        }
        else
        {
            return ChangeType.None;
        }
    }

    /// <summary>
    /// Create the mod component to attach to game object hierarchy
    /// </summary>
    override protected StatModification<ModifiableFloat> CreateModification(ModifiableFloat a_diff, IStatModSource a_source)
    {
        ModifiableFloatStatModification floatMod = gameObject.AddComponent<ModifiableFloatStatModification>();
        floatMod.Init(a_diff, a_source);
        return floatMod;
    }

    /// <summary>
    /// Called when the value changes
    /// </summary>
    virtual protected void OnChanged()
    {
    }

    /// <summary>
    /// Set the inner value
    /// MUST be called to set the value. do not touch m_value directly
    /// </summary>
    override protected void SetValue(ModifiableFloat a_value)
    {
        // Goes through the property setter so the base value is recalculated instead of the
        // instance being replaced.
        Value = a_value;
    }

    private void ApplyOffsetDiff(StatModification<float> a_mod, Action<Agent> a_callback)
    {
        // The notices receive the offset delta. OnUpdated receives the actual change in the total,
        // which can differ from it, for example when a multiplier is applied.
        var changeType = GetChangeType(a_mod.Diff);
        switch (changeType)
        {
            case ChangeType.Increase:
                OnIncrease(a_mod, a_mod.Diff);
                break;
            case ChangeType.Decrease:
                OnDecrease(a_mod, a_mod.Diff);
                break;
        }

        // Captured before AddOffset so the reported diff is the real change in the total.
        float currentValue = Get();

        Value.AddOffset(a_mod.Diff);
        OnChanged();

        float diff = Get() - currentValue;

        if (OnUpdated != null)
        {
            OnUpdated(a_mod, diff);
        }

        if (OnStatUpdated != null)
        {
            OnStatUpdated(this, a_mod, diff);
        }

        // Unlike a plain Set, this path raises no modified or simple event: the callback runs and
        // the component is destroyed right away.
        if (a_callback != null)
        {
            a_callback(Agent.Make(a_mod.Source));
        }

        Destroy(a_mod);
    }

    private void ApplyMultiplierDiff(StatModification<float> a_mod, Action<Agent> a_callback)
    {
        // A zero multiplier delta counts as a decrease here, whereas the offset path raises no
        // notice for zero.
        if (a_mod.Diff > 0.0f)
        {
            OnIncrease(a_mod, a_mod.Diff);
        }
        else
        {
            OnDecrease(a_mod, a_mod.Diff);
        }

        float currentValue = Get();

        Value.AddMultiplier(a_mod.Diff);
        OnChanged();

        float diff = Get() - currentValue;

        if (OnUpdated != null)
        {
            OnUpdated(a_mod, diff);
        }

        if (OnStatUpdated != null)
        {
            OnStatUpdated(this, a_mod, diff);
        }

        if (a_callback != null)
        {
            a_callback(Agent.Make(a_mod.Source));
        }

        Destroy(a_mod);
    }

    public void SetOffset(float a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        // Offset and multiplier changes ignore the Direct or Queue mode and are never queued.
        FloatStatModification floatMod = gameObject.AddComponent<FloatStatModification>();

        // Converts the requested offset into a delta that ApplyOffsetDiff adds: offset 2 with
        // SetOffset(5) gives a diff of 3. The delta is fixed now, not when the event finishes.
        float valueToSet = (a_value - GetOffset());

        floatMod.Init(valueToSet, a_source);

        TriggerFloatEvent(floatMod, m =>
        {
            ApplyOffsetDiff(m.Component as StatModification<float>, a_callback);
        });
    }

    public void SetMultiplier(float a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        FloatStatModification floatMod = gameObject.AddComponent<FloatStatModification>();

        // Converts the requested multiplier into a delta that ApplyMultiplierDiff adds: multiplier
        // 1.5 with SetMultiplier(2) gives a diff of 0.5.
        float valueToSet = (a_value - GetMultiplier());

        floatMod.Init(valueToSet, a_source);

        TriggerFloatEvent(floatMod, m =>
        {
            ApplyMultiplierDiff(m.Component as StatModification<float>, a_callback);
        });
    }

    /// <summary>
    /// Trigger the float change event
    /// </summary>
    abstract protected void TriggerFloatEvent(StatModification<float> a_mod, Action<Agent> a_callback);

    /// <summary>
    /// Get the value
    /// </summary>
    override public ModifiableFloat Get()
    {
        return Value;
    }

    /// <summary>
    /// Get the offset
    /// </summary>
    public float GetOffset()
    {
        return Value.Offset;
    }

    /// <summary>
    /// Get the multiplier
    /// </summary>
    public float GetMultiplier()
    {
        return Value.Multiplier;
    }

    public void SetOffset(int a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        SetOffset((float)a_value, a_callback, a_source);
    }

    public void SetMultiplier(int a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        SetMultiplier((float)a_value, a_callback, a_source);
    }

    int IModifiableIntStat.GetOffset()
    {
        // Truncates toward zero: an offset of 1.8 reads as 1.
        return (int)GetOffset();
    }

    int IModifiableIntStat.GetMultiplier()
    {
        return (int)GetMultiplier();
    }

    public void Set(float a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        base.Set((ModifiableFloat)a_value, a_callback, a_source);
    }

    float IStat<float>.Get()
    {
        return Get();
    }

    public void Set(int a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        base.Set((ModifiableFloat)(float)a_value, a_callback, a_source);
    }

    int IStat<int>.Get()
    {
        // Converts to float first, then truncates toward zero.
        return (int)(float)Get();
    }
}
