using UnityEngine;

/// <summary>
/// A collider's object that is part of a creature's body; hitting it is hitting the creature.
/// </summary>
public class TargetableShape : MonoBehaviour
{
    public Targetable targetable;
}
