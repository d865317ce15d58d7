/// <summary>
/// Whether a path was found between two slots, and its length in steps.
/// </summary>
public class PathResult
{
    public PathResult(SimplePath a_path)
    {
        Successful = a_path.Successful;
        Distance = a_path.Distance;
    }

    public bool Successful { get; private set; }

    public int Distance { get; private set; }
}
