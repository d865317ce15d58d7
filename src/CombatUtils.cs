using UnityEngine;

/// <summary>
/// Helpers for combat effects.
/// </summary>
public static class CombatUtils
{
    /// <summary>
    /// The outermost container that a_container is nested in: the highest one among the parents of
    /// its object, or a_container itself.
    /// </summary>
    public static ICombatEffectContainer GetTopContainer(ICombatEffectContainer a_container)
    {
        ICombatEffectContainer top = a_container;
        Component component = a_container as Component;
        for (Transform parent = component != null ? component.transform.parent : null; parent != null; parent = parent.parent)
        {
            ICombatEffectContainer container = parent.GetComponent<ICombatEffectContainer>();
            if (container != null)
            {
                top = container;
            }
        }
        return top;
    }
}
