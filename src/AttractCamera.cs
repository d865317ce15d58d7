using UnityEngine;

/// <summary>
/// The viewpoint of the attract screen.
/// </summary>
public class AttractCamera : MonoBehaviour
{
}
