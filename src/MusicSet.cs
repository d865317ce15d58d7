using UnityEngine;

/// <summary>
/// A set of music tracks played together.
/// </summary>
public class MusicSet : ScriptableObject
{
}
