using UnityEngine.SceneManagement;

/// <summary>
/// The load of a scene from its bundle: done, with the scene loaded, a frame after the scene is
/// allowed to activate.
/// </summary>
public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
{
    private readonly string m_sceneName;
    private bool m_allowed;

    public AssetBundleLoadLevelOperation(string a_sceneName, bool a_allowSceneActivation)
    {
        m_sceneName = a_sceneName;
        AllowSceneActivation = a_allowSceneActivation;
    }

    public bool AllowSceneActivation { get; set; }

    protected override bool IsDone()
    {
        if (m_allowed)
        {
            SceneManager.MarkLoaded(m_sceneName);
            return true;
        }
        m_allowed = AllowSceneActivation;
        return false;
    }
}
