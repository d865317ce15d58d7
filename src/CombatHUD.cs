using UnityEngine;

/// <summary>
/// The 2D interface's display during combat.
/// </summary>
public class CombatHUD : MonoBehaviour
{
}
