using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals an ability's hits; the effect of a hit names the container that carried it.
/// </summary>
public class CombatEffect
{
    private CombatEffect(ICombatEffectContainer a_container)
    {
        Container = a_container;
    }

    /// <summary>
    /// What carried the effect: the ability that dealt it.
    /// </summary>
    public ICombatEffectContainer Container { get; private set; }

    /// <summary>
    /// Damages the target and every creature whose collider is within the ability's radius of the
    /// point hit, those of them that the source may attack.
    /// </summary>
    public static void Apply(Ability a_ability, CombatTarget a_target, Transform a_source)
    {
        Targetable source = a_source.GetComponent<Targetable>();
        List<Targetable> hits = new List<Targetable>();
        if (a_target.Targetable != null)
        {
            hits.Add(a_target.Targetable);
        }
        foreach (Collider collider in Physics.OverlapSphere(a_target.Position, a_ability.Radius))
        {
            Targetable targetable = TargetUtils.GetTargetable(collider);
            if (targetable != null && !hits.Contains(targetable))
            {
                hits.Add(targetable);
            }
        }
        CombatEffect effect = new CombatEffect(a_ability);
        foreach (Targetable targetable in hits)
        {
            if (source.CanAttack(targetable))
            {
                if (PlayerController.Instance != null)
                {
                    PlayerController.Instance.ReportHit(new Hit { Direction = (targetable.AimTransform.position - a_source.position).normalized, Source = source, Target = targetable, Effect = effect });
                }
                targetable.Destroyable.TakeDamage(a_ability.Damage, a_ability);
            }
        }
    }
}
