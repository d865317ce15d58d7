/// <summary>
/// Something that carries a combat effect from its source.
/// </summary>
public interface ICombatEffectContainer
{
    Targetable Source { get; }
}
