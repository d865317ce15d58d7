using UnityEngine;

/// <summary>
/// The 2D interface's panel describing a card.
/// </summary>
public class CardInfoPanel : MonoBehaviour
{
}
