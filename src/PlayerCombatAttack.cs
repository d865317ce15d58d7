using System;

/// <summary>
/// One of the player's attacks, which announces each creature it hits.
/// </summary>
[Serializable]
public class PlayerCombatAttack
{
    public event Action<PlayerCombatAttack, Targetable> OnHit;
}
