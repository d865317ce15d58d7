using System.Collections.Generic;

/// <summary>
/// Something that names cards, such as a task that deals them.
/// </summary>
public interface ICardHolder
{
    IEnumerable<Card> GetCards();
}
