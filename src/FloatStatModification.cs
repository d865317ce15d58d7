/// <summary>
/// A change of float to a stat, as a component on the stat's object until the stat has applied it.
/// </summary>
public class FloatStatModification : StatModification<float>
{
}
