using UnityEngine;

/// <summary>
/// A mark shown on a card, such as the one that tells a boss; a copy of its prefab sits on the card.
/// </summary>
public class CardMark : MonoBehaviour
{
}
