using System.Collections;

/// <summary>
/// A load from the asset bundles, which a coroutine steps until it is done.
/// </summary>
public abstract class AssetBundleLoadOperation : IEnumerator
{
    public object Current
    {
        get { return null; }
    }

    internal bool Done { get; private set; }

    /// <summary>
    /// True while the load is still running.
    /// </summary>
    public bool MoveNext()
    {
        Done = Done || IsDone();
        return !Done;
    }

    public void Reset()
    {
    }

    protected abstract bool IsDone();
}
