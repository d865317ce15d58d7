using System;
using UnityEngine;

/// <summary>
/// A link to an asset by its id, which resolves to the loaded asset with that id. Two links are
/// equal when they are of one type and name the same asset.
/// </summary>
[Serializable]
public abstract class AssetLink : IEquatable<AssetLink>
{
    [SerializeField]
    protected string m_id;
    [SerializeField]
    protected string m_assetGuid;

    /// <summary>
    /// The type of asset it links to.
    /// </summary>
    public abstract Type Type { get; }

    public virtual bool Equals(AssetLink a_other)
    {
        return !ReferenceEquals(a_other, null) && a_other.GetType() == GetType() && m_id == a_other.m_id && m_assetGuid == a_other.m_assetGuid;
    }

    public override bool Equals(object a_obj)
    {
        return Equals(a_obj as AssetLink);
    }

    public override int GetHashCode()
    {
        return (m_id ?? string.Empty).GetHashCode() * 31 + (m_assetGuid ?? string.Empty).GetHashCode();
    }
}

[Serializable]
public abstract class AssetLink<T> : AssetLink where T : UnityEngine.Object, IAsset
{
    /// <summary>
    /// Where the loaded assets of its type are found.
    /// </summary>
    public abstract IAssetQuery<T> AssetLibrary { get; }

    public virtual void Set(T a_asset)
    {
        m_id = a_asset != null ? a_asset.AssetId : null;
        m_assetGuid = a_asset != null ? a_asset.AssetGuid : null;
    }

    /// <summary>
    /// The loaded asset with the linked id, or null.
    /// </summary>
    public virtual T Resolve()
    {
        if (string.IsNullOrEmpty(m_id))
        {
            return null;
        }
        foreach (T asset in AssetLibrary.Assets)
        {
            if (asset != null && asset.AssetId == m_id)
            {
                return asset;
            }
        }
        return null;
    }
}
