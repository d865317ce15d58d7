/// <summary>
/// A text as a parameter of another: it reads as the reader's text in the global library.
/// </summary>
public class StringReaderParam
{
    private readonly IStringLibraryReader m_reader;
    private readonly GlobalStringLibrary m_library;

    public StringReaderParam(IStringLibraryReader a_reader, GlobalStringLibrary a_library)
    {
        m_reader = a_reader;
        m_library = a_library;
    }

    public override string ToString()
    {
        return m_library.Localise(m_reader.Key);
    }
}
