using System;

/// <summary>
/// A scene of an asset bundle, by its name.
/// </summary>
[Serializable]
public class SceneReference
{
    public string SceneName;
}
