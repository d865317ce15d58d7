using UnityEngine;

/// <summary>
/// A set of the scene's lights, switched together.
/// </summary>
public class LightGroup : MonoBehaviour
{
}
