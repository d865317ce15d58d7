using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's loaded assets of each kind, which links resolve against.
/// </summary>
public class AssetManager : MonoBehaviour
{
    /// <summary>
    /// The assets of one kind.
    /// </summary>
    private class AssetQuery<T> : IAssetQuery<T>
    {
        private readonly List<T> m_assets;

        public AssetQuery(List<T> a_assets)
        {
            m_assets = a_assets;
        }

        public IEnumerable<T> Assets
        {
            get { return m_assets; }
        }
    }

    private static AssetManager m_instance;
    public static AssetManager Instance { get { return m_instance; } }

    [SerializeField]
    private List<Spice> m_spices = new List<Spice>();

    public IAssetQuery<Spice> Spices
    {
        get { return new AssetQuery<Spice>(m_spices); }
    }

    [SerializeField]
    private List<AIRef> m_aiRefs = new List<AIRef>();

    /// <summary>
    /// The enemy types.
    /// </summary>
    public IAssetQuery<AIRef> AIRefs
    {
        get { return new AssetQuery<AIRef>(m_aiRefs); }
    }

    /// <summary>
    /// Whether mods' assets are loading.
    /// </summary>
    public bool IsLoading { get; private set; }

    /// <summary>
    /// Loads the assets of the installed mods, a frame each; the mods here bring no assets.
    /// </summary>
    public IEnumerator LoadModAssets()
    {
        IsLoading = true;
        foreach (string mod in ModManager.Instance != null ? ModManager.Instance.Mods : new List<string>())
        {
            Debug.Log("Loading the assets of " + mod);
            yield return null;
        }
        IsLoading = false;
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
