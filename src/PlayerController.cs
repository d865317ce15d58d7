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

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
