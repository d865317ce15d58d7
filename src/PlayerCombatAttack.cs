using System;

/// <summary>
/// One of the player's attacks; each creature it hits is announced.
/// </summary>
[Serializable]
public class PlayerCombatAttack
{
    public event Action<PlayerCombatAttack, Targetable> OnHit;

    public void Hit(Targetable a_target)
    {
        if (OnHit != null)
        {
            OnHit(this, a_target);
        }
    }
}
