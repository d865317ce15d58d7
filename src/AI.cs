using UnityEngine;

/// <summary>
/// An enemy's prefab, which its AIRef loads.
/// </summary>
public class AI : MonoBehaviour
{
    [SerializeField]
    private AIRef m_ref;
    [SerializeField]
    private AISpawner m_spawner;

    /// <summary>
    /// The enemy type it was loaded from.
    /// </summary>
    public AIRef Ref
    {
        get { return m_ref; }
    }

    /// <summary>
    /// The spawner it came from, or null.
    /// </summary>
    public AISpawner Spawner
    {
        get { return m_spawner; }
    }
}
