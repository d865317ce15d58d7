using UnityEngine;

/// <summary>
/// What a weapon or artifact does when used: the player's animations for it, the damage it deals
/// around the point it hits, and its cooldown, which starts once a use has hit.
/// </summary>
public class Ability : MonoBehaviour, ICombatEffectContainer
{
    [SerializeField]
    private string m_animation = "Ability";
    [SerializeField]
    private string m_primaryAnimation = "Ability";
    [SerializeField]
    private string m_outAnimation = "AbilityOut";
    [SerializeField]
    private string m_failAnimation = "AbilityFail";
    [SerializeField]
    private string m_chargeStart;
    [SerializeField]
    private string m_chargeStop;
    [SerializeField]
    private float m_damage = 10f;
    [SerializeField]
    private float m_radius;
    [SerializeField]
    private float m_cooldown = 5f;

    private float m_cooldownTime;
    private bool m_hit;

    /// <summary>
    /// The trigger that starts the ability's animation.
    /// </summary>
    public string Animation
    {
        get { return m_animation; }
    }

    /// <summary>
    /// The state of the ability's main animation.
    /// </summary>
    public string PrimaryAnimation
    {
        get { return m_primaryAnimation; }
    }

    /// <summary>
    /// The state that ends the ability's animation.
    /// </summary>
    public string OutAnimation
    {
        get { return m_outAnimation; }
    }

    /// <summary>
    /// The equipment's effect while the ability charges, and the one when it stops charging.
    /// </summary>
    public string ChargeStart
    {
        get { return m_chargeStart; }
    }

    public string ChargeStop
    {
        get { return m_chargeStop; }
    }

    public float Damage
    {
        get { return m_damage; }
    }

    /// <summary>
    /// How far around the point it hits the damage reaches.
    /// </summary>
    public float Radius
    {
        get { return m_radius; }
    }

    /// <summary>
    /// Seconds until it can be used again.
    /// </summary>
    public float CooldownTime
    {
        get { return m_cooldownTime; }
        set { m_cooldownTime = value; }
    }

    /// <summary>
    /// Who deals its effect: the player, who wields it.
    /// </summary>
    public Targetable Source
    {
        get { return PlayerController.Instance.GetComponent<Targetable>(); }
    }

    /// <summary>
    /// The player uses it.
    /// </summary>
    public void Begin(Targetable a_target)
    {
        m_hit = false;
        PlayerController.Instance.UseAbility(this, a_target);
    }

    public void Hit(Targetable a_target)
    {
        m_hit = true;
    }

    /// <summary>
    /// A use that hit starts the cooldown.
    /// </summary>
    public void Complete(Targetable a_target)
    {
        if (m_hit)
        {
            m_cooldownTime = m_cooldown;
        }
    }

    /// <summary>
    /// It could not be used: the player shows it.
    /// </summary>
    public void Fail()
    {
        PlayerController.Instance.Animator.Trigger(m_failAnimation);
    }

    /// <summary>
    /// Whether the event of the player's animation is one for this ability; a kind of ability may
    /// leave some out.
    /// </summary>
    public virtual bool CheckAnimationEvent(AnimatorEvents a_animatorEvents, AnimationEvent a_animationEvent)
    {
        return true;
    }

    private void Update()
    {
        m_cooldownTime = Mathf.Max(0f, m_cooldownTime - Time.deltaTime);
    }
}
