/// <summary>
/// One playing of an effect.
/// </summary>
public class EffectInstance
{
}
