using System;

/// <summary>
/// What a trial card sets the challenge: how hard it is, from zero.
/// </summary>
[Serializable]
public class Trial
{
    public int Difficulty;
}
