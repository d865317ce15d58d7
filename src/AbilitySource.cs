/// <summary>
/// Which equipped item an ability comes from.
/// </summary>
public enum AbilitySource
{
    Weapon,
    Artifact
}
