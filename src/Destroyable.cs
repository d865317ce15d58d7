using System;
using UnityEngine;

/// <summary>
/// The health of something that hits can destroy; hits do nothing while it is invulnerable.
/// </summary>
public class Destroyable : MonoBehaviour
{
    /// <summary>
    /// Damage it took.
    /// </summary>
    public struct Damage
    {
        public float Amount;
    }

    public delegate void DestroyDelegate(Destroyable a_destroyable, ICombatEffectContainer a_container);
    public delegate void ReanimateDelegate(Destroyable a_destroyable);

    public event Action<Destroyable, Damage> OnDamaged;
    public event DestroyDelegate OnDestroyed;
    public event ReanimateDelegate OnReanimated;

    [SerializeField]
    private float m_maxHealth = 100f;

    private float m_health;
    private int m_invulnerable;

    public bool IsDead
    {
        get { return m_health <= 0f; }
    }

    /// <summary>
    /// While above zero, it takes no damage.
    /// </summary>
    public int Invulnerable
    {
        get { return m_invulnerable; }
        set { m_invulnerable = value; }
    }

    public float HealthRatio
    {
        get { return m_health / m_maxHealth; }
    }

    /// <summary>
    /// Damage dealt by a_container's effect; the blow that takes the last of its health destroys it.
    /// </summary>
    public void TakeDamage(float a_amount, ICombatEffectContainer a_container)
    {
        if (m_invulnerable > 0 || IsDead)
        {
            return;
        }
        m_health = Mathf.Max(0f, m_health - a_amount);
        if (OnDamaged != null)
        {
            OnDamaged(this, new Damage { Amount = a_amount });
        }
        if (IsDead && OnDestroyed != null)
        {
            OnDestroyed(this, a_container);
        }
    }

    private void Awake()
    {
        m_health = m_maxHealth;
    }
}
