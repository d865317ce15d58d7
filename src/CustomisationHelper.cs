using UnityEngine;

/// <summary>
/// Helps the player customise the caravan.
/// </summary>
public class CustomisationHelper : MonoBehaviour
{
}
