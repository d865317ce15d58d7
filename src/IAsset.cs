/// <summary>
/// An asset that links find by its id.
/// </summary>
public interface IAsset
{
    string AssetId { get; }

    string AssetGuid { get; }
}
