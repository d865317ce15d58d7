using System;
using UnityEngine;

/// <summary>
/// The combat levels: the one being played, loaded from its scene in its asset bundle.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// A combat level: its scene and bundle, and whether it is a level of traps.
    /// </summary>
    [Serializable]
    public class Level
    {
        public string SceneName;
        public string AssetBundle;
        public bool IsTrapLevel;
    }

    private static LevelManager m_instance;
    public static LevelManager Instance { get { return m_instance; } }

    public Level CurrentLevel { get; private set; }

    public string LastLoadedSceneName
    {
        get { return CurrentLevel != null ? CurrentLevel.SceneName : null; }
    }

    public string LastLoadedSceneAssetBundle
    {
        get { return CurrentLevel != null ? CurrentLevel.AssetBundle : null; }
    }

    /// <summary>
    /// Loads the level's scene, which is the current level from then on.
    /// </summary>
    public AssetBundleLoadOperation LoadLevel(Level a_level)
    {
        CurrentLevel = a_level;
        return AssetBundleManager.Instance.LoadLevelAsync(new SceneReference { SceneName = a_level.SceneName }, true, true);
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
