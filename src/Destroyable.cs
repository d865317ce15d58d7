using UnityEngine;

/// <summary>
/// The health of something that hits can destroy; hits do nothing while it is invulnerable.
/// </summary>
public class Destroyable : MonoBehaviour
{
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

    public void TakeDamage(float a_amount)
    {
        if (m_invulnerable <= 0)
        {
            m_health = Mathf.Max(0f, m_health - a_amount);
        }
    }

    private void Awake()
    {
        m_health = m_maxHealth;
    }
}
