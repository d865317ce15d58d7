using System.Collections.Generic;

/// <summary>
/// The library of the texts that the whole game shares.
/// </summary>
public class GlobalStringLibrary : StringLibrary
{
    private static readonly GlobalStringLibrary m_instance = new GlobalStringLibrary();
    public static GlobalStringLibrary Instance { get { return m_instance; } }

    private GlobalStringLibrary() : base(new Dictionary<string, string>
    {
        { "rarity_common", "Common" },
        { "rarity_platinum", "Platinum" },
        { "rarity_brimstone", "Brimstone" },
    })
    {
    }
}
