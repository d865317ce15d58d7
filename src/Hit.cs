using UnityEngine;

/// <summary>
/// A hit that a creature took: the way it struck and who dealt it.
/// </summary>
public struct Hit
{
    public Vector3 Direction;

    public Targetable Source;
}
