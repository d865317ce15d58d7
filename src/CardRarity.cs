/// <summary>
/// How rare a card or spice is; NONE is no rarity at all.
/// </summary>
public enum CardRarity
{
    NONE,
    Common,
    Platinum,
    Brimstone
}
