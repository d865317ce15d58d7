using UnityEngine;

/// <summary>
/// A hit that a creature took: the way it struck, who dealt it, who took it and the effect it carried.
/// </summary>
public struct Hit
{
    public Vector3 Direction;

    public Targetable Source;

    public Targetable Target;

    public CombatEffect Effect;
}
