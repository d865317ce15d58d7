using System;

/// <summary>
/// A token that a card can give, and how it looks on the card.
/// </summary>
[Serializable]
public class TokenOwner
{
    public Token TokenInstance;
    public TokenAppearance AppearancePrefab;
}
