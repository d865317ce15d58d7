using UnityEngine;

/// <summary>
/// The 3D interface's choice between cards.
/// </summary>
public class CardChoice : MonoBehaviour
{
}
