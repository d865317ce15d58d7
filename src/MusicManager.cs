using UnityEngine;

/// <summary>
/// Plays the game's music, a set at a time; nothing is heard, so each change is logged.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private static MusicManager m_instance;
    public static MusicManager Instance { get { return m_instance; } }

    private MusicSet m_current;

    public MusicSet Current
    {
        get { return m_current; }
    }

    /// <summary>
    /// Plays the set in place of the one playing.
    /// </summary>
    public void Replace(MusicSet a_set)
    {
        m_current = a_set;
        Debug.Log("Music: " + (a_set != null ? a_set.name : "none"));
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
