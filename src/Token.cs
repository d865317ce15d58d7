using UnityEngine;

/// <summary>
/// A token that a challenge gives the player when it is won.
/// </summary>
public class Token : ScriptableObject
{
}
