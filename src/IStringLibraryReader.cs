/// <summary>
/// A reference to a text by its key, read from a string library.
/// </summary>
public interface IStringLibraryReader
{
    string Key { get; }

    bool HasKey { get; }

    string GetValue(StringLibrary a_library);
}
