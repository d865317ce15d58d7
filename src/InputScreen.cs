using UnityEngine;

/// <summary>
/// The screen of the 2D interface that shows the controls.
/// </summary>
public class InputScreen : MonoBehaviour
{
}
