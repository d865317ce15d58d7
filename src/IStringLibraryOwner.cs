/// <summary>
/// Something that has a string library of its own.
/// </summary>
public interface IStringLibraryOwner
{
}
