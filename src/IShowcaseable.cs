/// <summary>
/// Something that an introduction can show.
/// </summary>
public interface IShowcaseable
{
}
