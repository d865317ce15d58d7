using UnityEngine;

/// <summary>
/// The creature takes a run of hits, keeping the last.
/// </summary>
public class ActionHitByCount : global::Fentera.Action
{
    private Hit? m_lastHitBy;

    public Hit? LastHitBy
    {
        get { return m_lastHitBy; }
    }
}
