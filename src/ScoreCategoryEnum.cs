/// <summary>
/// What a score was earned for; each kind but the generic one has its own multiplier in the
/// challenge.
/// </summary>
public enum ScoreCategoryEnum
{
    Generic,
    Trials,
    Equipment,
    Blessings,
    Curses,
    Adventures
}
