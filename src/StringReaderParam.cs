/// <summary>
/// A text as a parameter of another: it reads as the reader's text in its library.
/// </summary>
public class StringReaderParam
{
    private readonly IStringLibraryReader m_reader;
    private readonly StringLibrary m_library;

    public StringReaderParam(IStringLibraryReader a_reader, StringLibrary a_library)
    {
        m_reader = a_reader;
        m_library = a_library;
    }

    public override string ToString()
    {
        return m_reader.GetValue(m_library);
    }
}
