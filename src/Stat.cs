using System;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// Stat that represents a value
/// </summary>
public abstract class Stat<T> : MonoBehaviour, IStat<T>
{
    /// <summary>
    /// Types of change operations
    /// </summary>
    public enum ChangeType
    {
        None,
        Increase,
        Decrease,
    }

    /// <summary>
    /// Handler for a stat update
    /// </summary>
    public delegate void DiffHandler(StatModification a_mod, T a_diff);

    /// <summary>
    /// Updated handler
    /// </summary>
    public DiffHandler OnUpdated { get; set; }

    /// <summary>
    /// Handler for queue update in queue mode
    /// </summary>
    public DiffHandler OnQueueUpdated { get; set; }

    /// <summary>
    /// Inreased handler
    /// </summary>
    public DiffHandler OnIncreased { get; set; }

    /// <summary>
    /// Decreased handler
    /// </summary>
    public DiffHandler OnDecreased { get; set; }

    /// <summary>
    /// The stat value
    /// </summary>
    private T m_value;
    /// <summary>
    /// Get and Init read and write m_value directly, so they bypass an override of this property.
    /// </summary>
    protected virtual T Value
    {
        get { return m_value; }
        set { m_value = value; }
    }

    /// <summary>
    /// True if this stat is active in the scene
    /// </summary>
    public virtual bool Active
    {
        get { return true; }
    }

    /// <summary>
    /// The name of the icon to display on the UI
    /// </summary>
    public virtual string IconName
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// The type of modification mode
    /// </summary>
    private StatMode m_mode;

    /// <summary>
    /// Handler for stat updates
    /// </summary>
    public delegate void StatDiffHandler(Stat<T> a_stat, StatModification a_mod, T a_diff);
    /// <summary>
    /// Static on a generic class, so Stat&lt;int&gt; and Stat&lt;float&gt; each hold their own
    /// separate handler.
    /// </summary>
    public static StatDiffHandler OnStatUpdated;
    
    /// <summary>
    /// The queue of modifications in queue mode
    /// </summary>
    private Queue<StatModification<T>> m_modificationQueue = new Queue<StatModification<T>>();

    /// <summary>
    /// Set the modification mode
    /// </summary>
    public void SetMode(StatMode a_mode)
    {
        m_mode = a_mode;
    }

    /// <summary>
    /// Get the value
    /// </summary>
    public virtual T Get()
    {
        return m_value;
    }

    /// <summary>
    /// Set the value
    /// </summary>
    private void Set(StatModification<T> a_mod, Action<Agent> a_callback)
    {
        // Runs the modify event first, then applies the component it hands back rather than a_mod,
        // so a handler can change Diff before the value moves. The full chain is modify event,
        // apply, modified event, simple event, then completion.
        TriggerModifyEvent(a_mod, m =>
        {
            ApplyDiff(m.Component as StatModification<T>, a_callback);
        });
    }

    public void Set(T a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        // The diff is measured against the value at call time, not when it is applied. Queued sets
        // all measure against the same unapplied value: from 0, two queued Set(10) calls each
        // carry a diff of 10.
        T diff = GetDiff(a_value);

        StatModification<T> mod = CreateModification(diff, a_source);

        // Any other mode leaves the value unchanged and never invokes the callback.
        if (m_mode == StatMode.Direct)
        {
            Set(mod, a_callback);
        }
        else if (m_mode == StatMode.Queue)
        {
            Queue(mod, a_callback);
        }
    }

    /// <summary>
    /// Set the value
    /// </summary>
    public void Set(T a_value)
    {
        Set(a_value, null, null);
    }

    /// <summary>
    /// Set the value directly without events
    /// NOTE: ONLY USE ON INITIALIZATION
    /// Examples of use: CardCost download, set of all upgrades, etc
    /// </summary>
    public void Init(T a_value)
    {
        // Writes the field directly, so no mode, queue, event or handler is involved.
        m_value = a_value;
    }

    /// <summary>
    /// Trigger the modified event to allow visual changes
    /// </summary>
    abstract protected void TriggerModifyEvent(StatModification<T> a_mod, Action<Agent> a_callback);

    /// <summary>
    /// Queue the modification
    /// </summary>
    private void Queue(StatModification<T> a_mod, Action<Agent> a_callback)
    {
        // The value does not change here. The callback fires now, before ApplyQueue applies this
        // change.
        m_modificationQueue.Enqueue(a_mod);

        if (OnQueueUpdated != null)
        {
            OnQueueUpdated(a_mod, a_mod.Diff);
        }

        if (a_callback != null)
        {
            a_callback(Agent.Make(a_mod.Source));
        }
    }

    /// <summary>
    /// Apply the modifications in the queue
    /// </summary>
    public void ApplyQueue(Action a_callback)
    {
        // Applies one modification at a time, dequeuing the next only after the previous one's
        // whole event chain has finished. With an empty queue, a_callback runs at once.
        ApplyNextModification(a_callback);
    }

    private void ApplyNextModification(Action a_callback)
    {
        if (m_modificationQueue.Count > 0)
        {
            StatModification<T> mod = m_modificationQueue.Dequeue();

            Set(mod, a =>
            {
                ApplyNextModification(a_callback);
            });
        }
        else
        {
            if (a_callback != null)
            {
                a_callback();
            }
        }
    }

    /// <summary>
    /// Get the difference between the stat and the passed in value
    /// </summary>
    abstract protected T GetDiff(T a_in);

    /// <summary>
    /// Get the change type for the given diff
    /// </summary>
    abstract protected ChangeType GetChangeType(T a_diff);

    /// <summary>
    /// Get the final value that should be set after the modifications are complete
    /// </summary>
    abstract protected T GetFinalValue(T a_diff);

    /// <summary>
    /// Create the mod component to attach to game object hierarchy
    /// </summary>
    abstract protected StatModification<T> CreateModification(T a_diff, IStatModSource a_source);

    /// <summary>
    /// Apply the diff to the stat
    /// </summary>
    protected void ApplyDiff(StatModification<T> a_mod, Action<Agent> a_callback)
    {
        // Increase and decrease notices receive the requested diff. OnUpdated and OnStatUpdated
        // receive the diff actually applied, which differs whenever GetFinalValue adjusts it.
        ChangeType changeType = GetChangeType(a_mod.Diff);
        switch (changeType)
        {
            case ChangeType.Increase:
                OnIncrease(a_mod, a_mod.Diff);
                break;
            case ChangeType.Decrease:
                OnDecrease(a_mod, a_mod.Diff);
                break;
        }

        T finalValue = GetFinalValue(a_mod.Diff);
        // Must run before SetValue because GetDiff reads the current value: with value 5 and final
        // 8 it gives 3, but after SetValue it would give 0.
        T appliedDiff = GetDiff(finalValue);

        SetValue(finalValue);

        if (OnUpdated != null)
        {
            OnUpdated(a_mod, appliedDiff);
        }

        if (OnStatUpdated != null)
        {
            OnStatUpdated(this, a_mod, appliedDiff);
        }

        // The modification component survives until CompleteModification, after the caller's
        // callback.
        TriggerModifiedEvent(a_mod, c => { ContinueModification(c.Component as StatModification<T>, a_callback); });
    }

    /// <summary>
    /// Set event has played out. Continue on to the modified event
    /// </summary>
    private void ContinueModification(StatModification<T> a_mod, Action<Agent> a_callback)
    {
        TriggerSimpleEvent(a_mod, c =>
        {
            CompleteModification(c.Component as StatModification<T>, a_callback);
        });
    }

    /// <summary>
    /// All events have played out. Complete the modification
    /// </summary>
    private void CompleteModification(StatModification<T> a_mod, Action<Agent> a_callback)
    {
        if (a_callback != null)
        {
            a_callback(Agent.Make(a_mod.Source));
        }

        // Unity defers Destroy until the end of the frame, so the component is still reachable
        // from code already running.
        Destroy(a_mod);
    }

    /// <summary>
    /// Set the inner value
    /// MUST be called to set the value. do not touch m_value directly
    /// </summary>
    protected virtual void SetValue(T a_value)
    {
        m_value = a_value;
    }

    /// <summary>
    /// Called when the value increases
    /// </summary>
    protected virtual void OnIncrease(StatModification a_mod, T a_diff)
    {
        if (OnIncreased != null)
        {
            OnIncreased(a_mod, a_diff);
        }
    }

    /// <summary>
    /// Called when the value decreases
    /// </summary>
    protected virtual void OnDecrease(StatModification a_mod, T a_diff)
    {
        if (OnDecreased != null)
        {
            OnDecreased(a_mod, a_diff);
        }
    }

    /// <summary>
    /// Trigger the modified event to allow additional visuals etc to be taken care of
    /// </summary>
    abstract protected void TriggerModifiedEvent(StatModification<T> a_mod, Action<Agent> a_callback);
    
    /// <summary>
    /// Trigger simple event after modified to ensure no collision with existing events
    /// </summary>
    abstract protected void TriggerSimpleEvent(StatModification<T> a_mod, Action<Agent> a_callback);
}
