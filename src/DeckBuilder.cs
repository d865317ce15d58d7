using UnityEngine;

/// <summary>
/// The deck builder, building a deck in its active mode.
/// </summary>
public class DeckBuilder : MonoBehaviour
{
    private static DeckBuilder m_instance;
    public static DeckBuilder Instance { get { return m_instance; } }

    [SerializeField]
    private DeckBuilderMode m_activeMode;

    public DeckBuilderMode ActiveMode
    {
        get { return m_activeMode; }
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
