/// <summary>
/// Whatever a stat change comes from (a shop, an encounter), handed on with the change.
/// </summary>
public interface IStatModSource
{
    IStatModSource StatModSource { get; }
}
