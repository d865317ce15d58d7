using System;

/// <summary>
/// The settings a card is played with; each kind of card takes its own kind.
/// </summary>
[Serializable]
public class CardActivationConfig
{
}
