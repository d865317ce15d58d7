using UnityEngine;

/// <summary>
/// The 2D interface's markers over things in the world.
/// </summary>
public class UIIndicators : MonoBehaviour
{
}
