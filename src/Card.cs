using UnityEngine;

/// <summary>
/// A card of the game.
/// </summary>
public class Card : MonoBehaviour
{
}
