using System.Collections;

/// <summary>
/// The loading of an asset from its bundle, which a coroutine steps until it is done (a frame
/// later), then the asset can be taken.
/// </summary>
public class AssetBundleLoadAssetOperation : IEnumerator
{
    private readonly UnityEngine.Object m_asset;
    private bool m_done;

    public AssetBundleLoadAssetOperation(UnityEngine.Object a_asset)
    {
        m_asset = a_asset;
    }

    public object Current
    {
        get { return null; }
    }

    /// <summary>
    /// True while the load is still running.
    /// </summary>
    public bool MoveNext()
    {
        bool running = !m_done;
        m_done = true;
        return running;
    }

    public void Reset()
    {
    }

    /// <summary>
    /// The loaded asset as a T, or null when it is not one.
    /// </summary>
    public T GetAsset<T>() where T : UnityEngine.Object
    {
        return m_done ? m_asset as T : null;
    }
}
