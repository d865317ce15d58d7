/// <summary>
/// Equipment held as the player's artifact.
/// </summary>
public class Artifact : Equipment
{
}
