/// <summary>
/// The creature guards against hits.
/// </summary>
public class ActionBlock : global::Fentera.Action
{
}
