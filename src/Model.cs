using UnityEngine;

/// <summary>
/// The model an effect plays on.
/// </summary>
public class Model : MonoBehaviour
{
}
