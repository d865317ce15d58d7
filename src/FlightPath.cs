using UnityEngine;

/// <summary>
/// The arc that cards fly along: how high above the straight line it rises halfway.
/// </summary>
public class FlightPath : MonoBehaviour
{
    [SerializeField]
    private float m_height = 0.1f;

    public float Height
    {
        get { return m_height; }
    }
}
