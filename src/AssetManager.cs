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

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
