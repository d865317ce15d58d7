/// <summary>
/// The creature attacks up close.
/// </summary>
public class ActionMelee : global::Fentera.Action
{
    /// <summary>
    /// What the attack is for: damage, or a stun.
    /// </summary>
    public enum Mode
    {
        Attack,
        Stun
    }
}
