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
    [SerializeField]
    private CardContainer m_challengeCardContainer;

    /// <summary>
    /// Where the challenges' cards lie on the map.
    /// </summary>
    public CardContainer ChallengeCardContainer
    {
        get { return m_challengeCardContainer; }
    }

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
