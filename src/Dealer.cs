using UnityEngine;

/// <summary>
/// The dealer at the card table, whose animations mark the moments of the game.
/// </summary>
public class Dealer : MonoBehaviour
{
    private static Dealer m_instance;
    public static Dealer Instance { get { return m_instance; } }

    public enum Animation
    {
        Idle,
        CombatOutro
    }

    [SerializeField]
    private AnimatedProp m_prop;

    public void PlayAnimation(Animation a_animation)
    {
        m_prop.PlayAnimation(a_animation.ToString());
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
