/// <summary>
/// The creature attacks up close.
/// </summary>
public class ActionMelee : global::Fentera.Action, IActionAICombat
{
    /// <summary>
    /// What the attack is for: damage, or a stun.
    /// </summary>
    public enum Mode
    {
        Attack,
        Stun
    }

    [UnityEngine.SerializeField]
    private bool m_isPolite;

    public bool IsPolite
    {
        get { return m_isPolite; }
    }
}
