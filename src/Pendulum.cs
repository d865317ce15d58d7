using UnityEngine;

/// <summary>
/// The pendulum on the card table.
/// </summary>
public class Pendulum : MonoBehaviour
{
}
