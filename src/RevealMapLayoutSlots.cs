using UnityEngine;

/// <summary>
/// The 2D interface's reveal of map slots.
/// </summary>
public class RevealMapLayoutSlots : MonoBehaviour
{
}
