using NodeCanvas.Framework;

/// <summary>
/// A line shown to the player during an encounter, such as a stat change: a text from a string
/// library with its parameters, and an icon.
/// </summary>
public class Announcement
{
    /// <summary>
    /// The icon's sprite, which a task can take from its blackboard.
    /// </summary>
    public class IconData
    {
        public const string defaultIcon = "announcement_default";

        public BBParameter<string> SpriteName = new BBParameter<string>(defaultIcon);
    }

    private IStringLibraryReader m_text;
    private StringLibrary m_stringLibrary;
    private object[] m_params;
    private IconData m_icon;

    public Announcement(IStringLibraryReader a_text, StringLibrary a_stringLibrary, IconData a_icon, object[] a_params)
    {
        m_text = a_text;
        m_stringLibrary = a_stringLibrary;
        m_icon = a_icon;
        m_params = a_params;
    }

    public IconData Icon
    {
        get { return m_icon; }
        set { m_icon = value; }
    }

    /// <summary>
    /// The text as shown, its parameters filled in.
    /// </summary>
    public override string ToString()
    {
        return string.Format(m_text.GetValue(m_stringLibrary), m_params);
    }
}
