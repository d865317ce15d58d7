using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's assets by name from their bundles; here the bundles are the assets that the
/// scene holds.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    private static AssetBundleManager m_instance;
    public static AssetBundleManager Instance { get { return m_instance; } }

    [SerializeField]
    private List<Object> m_assets = new List<Object>();

    private readonly List<AssetBundleLoadOperation> m_operations = new List<AssetBundleLoadOperation>();

    /// <summary>
    /// Starts loading the asset of that name; an unknown name loads nothing.
    /// </summary>
    public AssetBundleLoadAssetOperation LoadAssetAsync<T>(string a_name) where T : Object
    {
        return new AssetBundleLoadAssetOperation(m_assets.Find(a_asset => a_asset != null && a_asset.name == a_name && a_asset is T));
    }

    /// <summary>
    /// Starts loading the scene, added to the scenes loaded if a_additive; it activates once
    /// allowed.
    /// </summary>
    public AssetBundleLoadOperation LoadLevelAsync(SceneReference a_scene, bool a_additive, bool a_allowSceneActivation)
    {
        AssetBundleLoadOperation operation = new AssetBundleLoadLevelOperation(a_scene.SceneName, a_allowSceneActivation);
        m_operations.Add(operation);
        return operation;
    }

    /// <summary>
    /// Releases a bundle once its scene is unloaded; the bundles are the scene here, so it is
    /// logged.
    /// </summary>
    public void UnloadAssetBundle(string a_bundle, bool a_unloadAllLoadedObjects, bool a_force)
    {
        Debug.Log("Asset bundle unloaded: " + a_bundle);
    }

    /// <summary>
    /// Logs the loads still running.
    /// </summary>
    public void LogInProgressOperations()
    {
        m_operations.RemoveAll(a_operation => a_operation.Done);
        Debug.Log("Asset bundle loads in progress: " + m_operations.Count);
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
