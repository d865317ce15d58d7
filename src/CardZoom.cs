using UnityEngine;

/// <summary>
/// The 3D interface's close view of a card.
/// </summary>
public class CardZoom : MonoBehaviour
{
}
