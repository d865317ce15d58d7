using UnityEngine;

/// <summary>
/// The wheel of the fortune mini-game, with the nudges the player has left to turn it.
/// </summary>
public class WheelOfFortune : MonoBehaviour
{
    public int NudgesLeft { get; set; }
}
