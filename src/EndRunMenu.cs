/// <summary>
/// The menu that tells the player how their run ended.
/// </summary>
public class EndRunMenu : Menu
{
}
