using UnityEngine;

/// <summary>
/// A card of the game.
/// </summary>
public class Card : MonoBehaviour
{
    /// <summary>
    /// What the selection hovers to reach the card, on the card's own object.
    /// </summary>
    public UISelectable Selectable
    {
        get { return GetComponent<UISelectable>(); }
    }
}
