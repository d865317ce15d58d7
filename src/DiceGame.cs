using UnityEngine;

/// <summary>
/// The dice game on the card table.
/// </summary>
public class DiceGame : MonoBehaviour
{
}
