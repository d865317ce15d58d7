using UnityEngine;

/// <summary>
/// The music of an encounter.
/// </summary>
public class EncounterMusicConfig : ScriptableObject
{
}
