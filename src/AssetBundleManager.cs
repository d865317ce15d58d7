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

    /// <summary>
    /// Starts loading the asset of that name; an unknown name loads nothing.
    /// </summary>
    public AssetBundleLoadAssetOperation LoadAssetAsync<T>(string a_name) where T : Object
    {
        return new AssetBundleLoadAssetOperation(m_assets.Find(a_asset => a_asset != null && a_asset.name == a_name && a_asset is T));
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
