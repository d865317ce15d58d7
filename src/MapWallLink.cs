using System;

/// <summary>
/// A kind of map wall, by its id.
/// </summary>
[Serializable]
public class MapWallLink
{
    public string Id = string.Empty;
}
