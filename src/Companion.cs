using UnityEngine;

/// <summary>
/// The player's companion fighting in a level, which leaves with it.
/// </summary>
public class Companion : MonoBehaviour
{
    /// <summary>
    /// The level is over: the companion leaves the fight and the scene.
    /// </summary>
    public void OnCleanup()
    {
        CombatManager.Instance.Companions.Remove(this);
        Destroy(gameObject);
    }

    private void Start()
    {
        CombatManager.Instance.Companions.Add(this);
    }
}
