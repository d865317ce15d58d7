/// <summary>
/// A card that spawns creatures into a fight.
/// </summary>
public class SpawnerCard : Card
{
}
