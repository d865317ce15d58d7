using UnityEngine;

/// <summary>
/// A place in a level that AIs come from.
/// </summary>
public class AISpawner : MonoBehaviour
{
}
