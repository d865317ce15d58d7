/*
 * Holds one change to a stat as a component: the source that caused it and, in the generic form,
 * the diff to apply, both set by the typed Init.
 */
using UnityEngine;

/// <summary>
/// Modification of a stat
/// </summary>
public abstract class StatModification : MonoBehaviour
{
    public IStatModSource Source
    {
        get { return m_source; }
    }

    private IStatModSource m_source;

    /// <summary>
    /// Protected so the source is set only through the typed Init below, together with the diff.
    /// </summary>
    protected void Init(IStatModSource a_source)
    {
        m_source = a_source;
    }
}

/// <summary>
/// Modification of a stat
/// </summary>
public abstract class StatModification<T> : StatModification
{
    public T Diff
    {
        get { return m_diff; }
        set { m_diff = value; }
    }

    private T m_diff;

    public void Init(T a_diff, IStatModSource a_source)
    {
        base.Init(a_source);
        m_diff = a_diff;
    }
}
