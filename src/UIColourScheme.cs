using UnityEngine;

/// <summary>
/// The interface's colours for its texts.
/// </summary>
public class UIColourScheme : MonoBehaviour
{
}
