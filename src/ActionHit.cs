using UnityEngine;

/// <summary>
/// The creature reels from a hit; a knockdown hit puts it on the ground.
/// </summary>
public class ActionHit : global::Fentera.Action
{
    [SerializeField]
    private bool m_isKnockdown;

    public bool IsKnockdown
    {
        get { return m_isKnockdown; }
    }
}
