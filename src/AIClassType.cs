/// <summary>
/// The class of an enemy type.
/// </summary>
public enum AIClassType
{
}
