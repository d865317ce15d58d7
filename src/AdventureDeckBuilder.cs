using UnityEngine;

/// <summary>
/// The 3D interface's deck builder for adventures.
/// </summary>
public class AdventureDeckBuilder : MonoBehaviour
{
}
