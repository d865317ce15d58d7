using UnityEngine;

/// <summary>
/// The challenge being played.
/// </summary>
public class Challenge : MonoBehaviour
{
    private static Challenge m_instance;
    public static Challenge Instance { get { return m_instance; } }

    [SerializeField]
    private bool m_isScored = false;
    [SerializeField]
    private ChallengeCard m_card;

    /// <summary>
    /// The card of the challenge.
    /// </summary>
    public ChallengeCard Card
    {
        get { return m_card; }
    }

    /// <summary>
    /// A scored challenge is played for points rather than against the clock.
    /// </summary>
    public bool IsScored
    {
        get { return m_isScored; }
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
