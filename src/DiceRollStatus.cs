using UnityEngine;

/// <summary>
/// The 2D interface's display of a dice roll.
/// </summary>
public class DiceRollStatus : MonoBehaviour
{
}
