using UnityEngine;

/// <summary>
/// Chooses the card table's scene: the default table, or the one the challenge being played sets.
/// </summary>
public class CardTableLoader : MonoBehaviour
{
    private static CardTableLoader m_instance;
    public static CardTableLoader Instance { get { return m_instance; } }

    [SerializeField]
    private CardTableScene m_defaultScene = new CardTableScene();

    private CardTableScene m_cardTableScene;

    /// <summary>
    /// Whether the default table is the one chosen.
    /// </summary>
    public bool IsDefault
    {
        get { return CardTableScene == m_defaultScene; }
    }

    public CardTableScene CardTableScene
    {
        get { return m_cardTableScene ?? m_defaultScene; }
    }

    /// <summary>
    /// Whether the scene is not the one chosen now.
    /// </summary>
    public bool SceneChangeRequired(CardTableScene a_scene)
    {
        return a_scene.SceneName != CardTableScene.SceneName;
    }

    public void AssignChallengeScene(ChallengePrefab a_challenge)
    {
        m_cardTableScene = a_challenge.ChallengeSetup.CardTableScene;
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
