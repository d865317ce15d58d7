/// <summary>
/// An effect of the game, and where its parts attach.
/// </summary>
public class Effect
{
    public class Attachment
    {
    }
}
