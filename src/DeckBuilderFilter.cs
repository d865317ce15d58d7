using System;
using UnityEngine;

/// <summary>
/// A filter of the deck builder's cards, shown as a tab by its name.
/// </summary>
[Serializable]
public class DeckBuilderFilter
{
    [SerializeField]
    private StringLink m_name = new StringLink();

    public IStringLibraryReader Name
    {
        get { return m_name; }
    }

    /// <summary>
    /// Its name is one of the interface's texts.
    /// </summary>
    public StringLibrary StringLibrary
    {
        get { return UIManager.StringLibrary; }
    }
}
