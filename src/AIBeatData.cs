using System;

/// <summary>
/// The rhythm of the AI's attacks.
/// </summary>
[Serializable]
public class AIBeatData
{
}
