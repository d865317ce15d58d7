/// <summary>
/// What an effect is played for.
/// </summary>
public struct EffectContext
{
}
