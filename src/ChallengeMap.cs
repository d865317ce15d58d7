using UnityEngine;

/// <summary>
/// The map of challenges, with its pins marking them.
/// </summary>
public class ChallengeMap : MonoBehaviour
{
    private static ChallengeMap m_instance;
    public static ChallengeMap Instance { get { return m_instance; } }

    [SerializeField]
    private GameObject m_pins;

    public void HidePins()
    {
        m_pins.SetActive(false);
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
