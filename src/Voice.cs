using UnityEngine;

/// <summary>
/// The narrator's voice, speaking at moments of the game; nothing is heard, so each line is logged.
/// </summary>
public class Voice : MonoBehaviour
{
    private static Voice m_instance;
    public static Voice Instance { get { return m_instance; } }

    public enum Trigger
    {
        None,
        DieWounds,
        DieStarvation,
        DieForfeit,
        ChallengeScore,
        Win
    }

    public void PostTrigger(Trigger a_trigger)
    {
        Debug.Log("Voice: " + a_trigger);
    }

    public void OnNewDungeon()
    {
        Debug.Log("Voice: new dungeon");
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
