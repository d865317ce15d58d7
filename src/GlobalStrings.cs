/// <summary>
/// The links to the texts that the whole game shares, read from the GlobalStringLibrary.
/// </summary>
public class GlobalStrings
{
    private static readonly GlobalStrings m_instance = new GlobalStrings();
    public static GlobalStrings Instance { get { return m_instance; } }

    /// <summary>
    /// The name of the rarity, under "rarity_" and the rarity in lower case.
    /// </summary>
    public IStringLibraryReader GetRarityStringLink(CardRarity a_rarity)
    {
        return new StringLink { Key = "rarity_" + a_rarity.ToString().ToLowerInvariant() };
    }
}
