using UnityEngine;

/// <summary>
/// The prefab of the scene that introduces an enemy.
/// </summary>
public class ShowCaseDefinition : MonoBehaviour
{
}
