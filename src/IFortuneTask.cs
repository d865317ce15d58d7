/// <summary>
/// A task that a fortune card carries, giving the card its texts.
/// </summary>
public interface IFortuneTask
{
    IStringLibraryReader GetTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib);

    IStringLibraryReader GetDescription();

    object[] GetDescriptionParams(StringLibrary a_stringLibrary);

    IStringLibraryReader GetTypeDescription();
}
