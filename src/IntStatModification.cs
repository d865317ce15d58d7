/// <summary>
/// A change of int to a stat, as a component on the stat's object until the stat has applied it.
/// </summary>
public class IntStatModification : StatModification<int>
{
}
