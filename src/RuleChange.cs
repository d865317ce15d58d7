using UnityEngine;

/// <summary>
/// A change to the game's rules that the player can equip.
/// </summary>
public class RuleChange : ScriptableObject
{
}
