/// <summary>
/// A projectile in flight as combat knows it: the effect it carries and its state.
/// </summary>
public class CombatProxyProjectile
{
    public ICombatEffectContainer Effect;

    /// <summary>
    /// Whether the AI of its source's side hold their attacks while it flies.
    /// </summary>
    public bool BlocksAI;

    public bool IsReflected;

    public bool IsExpiring;
}
