using System;

/// <summary>
/// When the AI attacks.
/// </summary>
[Serializable]
public class AIAttackTiming
{
}
