/// <summary>
/// A stat that fortune cards change: the card's title for it, and its name.
/// </summary>
public interface IFortuneStat
{
    IStringLibraryReader GetFortuneTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib);

    IStringLibraryReader GetName();
}
