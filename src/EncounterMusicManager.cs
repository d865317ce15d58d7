using UnityEngine;

/// <summary>
/// Plays an encounter's music; nothing is heard, so each change is logged.
/// </summary>
public class EncounterMusicManager : MonoBehaviour
{
    private static EncounterMusicManager m_instance;
    public static EncounterMusicManager Instance { get { return m_instance; } }

    /// <summary>
    /// Plays the music that follows a combat, won or lost.
    /// </summary>
    public void PostCombat(bool a_won)
    {
        Debug.Log("Encounter music: combat " + (a_won ? "won" : "lost"));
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
