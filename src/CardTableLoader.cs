using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Chooses the card table's scene: the default table, or the one the challenge being played sets.
/// </summary>
public class CardTableLoader : MonoBehaviour
{
    private static CardTableLoader m_instance;
    public static CardTableLoader Instance { get { return m_instance; } }

    public enum CardTableSceneType
    {
        Default
    }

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

    /// <summary>
    /// Loads the chosen scene when it is not loaded; null when it is.
    /// </summary>
    public IEnumerator LoadRoutine()
    {
        if (SceneManager.GetSceneByName(CardTableScene.SceneName).isLoaded)
        {
            return null;
        }
        return AssetBundleManager.Instance.LoadLevelAsync(CardTableScene.SceneReference, true, true);
    }

    /// <summary>
    /// Chooses the scene of that type and loads it; a_onUnloaded and a_onLoaded are told when the
    /// old scene has gone and the new one is in.
    /// </summary>
    public IEnumerator SetScene(CardTableSceneType a_type, Action a_onUnloaded, Action a_onLoaded)
    {
        m_cardTableScene = null;
        if (a_onUnloaded != null)
        {
            a_onUnloaded();
        }
        IEnumerator load = LoadRoutine();
        while (load != null && load.MoveNext())
        {
            yield return load.Current;
        }
        if (a_onLoaded != null)
        {
            a_onLoaded();
        }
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
