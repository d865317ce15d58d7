using UnityEngine;

/// <summary>
/// A piece of a creature's armour, which breaks when its Destroyable is destroyed.
/// </summary>
public class Protection : MonoBehaviour
{
    public delegate void ProtectionBrokenDelegate(ICombatEffectContainer a_container, Protection a_protection);

    /// <summary>
    /// Any protection broke, by the effect that a_container carried.
    /// </summary>
    public static event ProtectionBrokenDelegate OnProtectionBroken;

    [SerializeField]
    private Controller m_controller;

    /// <summary>
    /// The creature it protects.
    /// </summary>
    public Controller Controller
    {
        get { return m_controller; }
    }

    private void Awake()
    {
        GetComponent<Destroyable>().OnDestroyed += OnBroken;
    }

    private void OnBroken(Destroyable a_destroyable, ICombatEffectContainer a_container)
    {
        if (OnProtectionBroken != null)
        {
            OnProtectionBroken(a_container, this);
        }
    }
}
