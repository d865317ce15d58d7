using UnityEngine;

/// <summary>
/// Loads the card table's scene: the default table, or the one a challenge sets.
/// </summary>
public class CardTableLoader : MonoBehaviour
{
    private static CardTableLoader m_instance;
    public static CardTableLoader Instance { get { return m_instance; } }

    [SerializeField]
    private bool m_isDefault = true;

    /// <summary>
    /// Whether the default table is loaded.
    /// </summary>
    public bool IsDefault
    {
        get { return m_isDefault; }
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
