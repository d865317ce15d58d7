using System.Collections.Generic;

/// <summary>
/// The assets of one kind that the game has loaded.
/// </summary>
public interface IAssetQuery<T>
{
    IEnumerable<T> Assets { get; }
}
