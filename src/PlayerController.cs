using System;
using UnityEngine;

/// <summary>
/// The player's character in a level.
/// </summary>
public class PlayerController : Controller
{
    private static PlayerController m_instance;
    public static PlayerController Instance { get { return m_instance; } }

    [SerializeField]
    private ModifiableFloat m_attackSpeed = 1f;

    public event Action<Hit> OnHit;
    public event Action<Hit> OnHitBy;
    public event Action<Ability, Targetable> OnAbilityUse;
    public event Action<ICombatEffectContainer, Targetable> OnReflected;
    public event Action<ICombatEffectContainer, Targetable> OnCountered;
    public event Action<Targetable> OnCompanionAbility;

    /// <summary>
    /// What the player has equipped.
    /// </summary>
    public InventoryData Inventory
    {
        get { return Player.Instance.InventoryData; }
    }

    public PlayerCombat Combat
    {
        get { return GetComponent<PlayerCombat>(); }
    }

    /// <summary>
    /// How the equipped weapon is held.
    /// </summary>
    public Handedness WeaponHandedness
    {
        get { return Inventory.Weapon != null ? Inventory.Weapon.Handedness : Handedness.None; }
    }

    /// <summary>
    /// The speed the attack animations play at: the base speed with its modifiers.
    /// </summary>
    public float CalculateAttackSpeed()
    {
        return m_attackSpeed;
    }

    /// <summary>
    /// A hit has landed: one the player dealt raises OnHit, one the player took raises OnHitBy.
    /// </summary>
    public void ReportHit(Hit a_hit)
    {
        Targetable targetable = GetComponent<Targetable>();
        if (a_hit.Source == targetable && OnHit != null)
        {
            OnHit(a_hit);
        }
        if (a_hit.Target == targetable && OnHitBy != null)
        {
            OnHitBy(a_hit);
        }
    }

    /// <summary>
    /// The player uses the ability of an item, aimed at a_target or at none.
    /// </summary>
    public void UseAbility(Ability a_ability, Targetable a_target)
    {
        if (OnAbilityUse != null)
        {
            OnAbilityUse(a_ability, a_target);
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
