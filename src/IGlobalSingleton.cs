/// <summary>
/// A singleton that lives for the whole run.
/// </summary>
public interface IGlobalSingleton
{
    bool HasInstance { get; }
}
