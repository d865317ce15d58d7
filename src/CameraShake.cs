using UnityEngine;

/// <summary>
/// Shakes the camera; an object that carries one is destroyed after use rather than pooled.
/// </summary>
public class CameraShake : MonoBehaviour
{
}
