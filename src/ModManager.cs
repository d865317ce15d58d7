using UnityEngine;

/// <summary>
/// The mods the player has installed.
/// </summary>
public class ModManager : MonoBehaviour
{
    private static ModManager m_instance;
    public static ModManager Instance { get { return m_instance; } }

    [SerializeField]
    private System.Collections.Generic.List<string> m_mods = new System.Collections.Generic.List<string>();

    /// <summary>
    /// The names of the installed mods.
    /// </summary>
    public System.Collections.Generic.List<string> Mods
    {
        get { return m_mods; }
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
