using UnityEngine;

/// <summary>
/// A viewpoint that plays an animation of its own, such as an intro.
/// </summary>
public class GenericAnimatedCamera : MonoBehaviour
{
}
