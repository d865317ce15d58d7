using System.Collections.Generic;

/// <summary>
/// Something that reports keywords of itself.
/// </summary>
public interface IKeywordOwner
{
    IEnumerable<Keyword> Keywords { get; }
}
