using UnityEngine;

/// <summary>
/// A quality that cards share, with its icon, its title and description, and whether it is good or
/// bad for the player.
/// </summary>
public class Trait : ScriptableObject
{
    public enum Type
    {
        Neutral,
        Positive,
        Negative
    }

    [SerializeField]
    private string m_iconSpriteName = string.Empty;
    [SerializeField]
    private Type m_traitType = Type.Neutral;
    [SerializeField]
    private StringLink m_title = new StringLink();
    [SerializeField]
    private StringLink m_description = new StringLink();

    public string IconSpriteName
    {
        get { return m_iconSpriteName; }
    }

    public Type TraitType
    {
        get { return m_traitType; }
    }

    public IStringLibraryReader Title
    {
        get { return m_title; }
    }

    public IStringLibraryReader Description
    {
        get { return m_description; }
    }

    /// <summary>
    /// The library its texts are read from.
    /// </summary>
    public StringLibrary StringLibrary
    {
        get { return UIManager.StringLibrary; }
    }
}
