using UnityEngine;

/// <summary>
/// An enemy's prefab, which its AIRef loads.
/// </summary>
public class AI : MonoBehaviour
{
}
