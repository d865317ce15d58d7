using System.Collections.Generic;

/// <summary>
/// A table of the game's texts by key.
/// </summary>
public class StringLibrary
{
    private readonly Dictionary<string, string> m_entries;

    public StringLibrary(Dictionary<string, string> a_entries)
    {
        m_entries = a_entries;
    }

    /// <summary>
    /// The text of the key; a key the library lacks reads as itself, so the gap shows.
    /// </summary>
    public string GetValue(string a_key)
    {
        string value;
        return m_entries.TryGetValue(a_key, out value) ? value : a_key;
    }

    /// <summary>
    /// The key's text in the library, or null when it has none.
    /// </summary>
    public static string GetEntryInfoByKey(string a_key, StringLibrary a_library)
    {
        string value;
        return a_library.m_entries.TryGetValue(a_key, out value) ? value : null;
    }
}
