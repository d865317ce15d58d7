/// <summary>
/// A change of ModifiableFloat to a stat, as a component on the stat's object until the stat has applied it.
/// </summary>
public class ModifiableFloatStatModification : StatModification<ModifiableFloat>
{
}
