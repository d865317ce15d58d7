using UnityEngine;

/// <summary>
/// A card's flight from where it is to a place in its parent's space, rising along its flight path
/// on the way.
/// </summary>
public class MotionTarget
{
    private readonly Transform m_transform;
    private readonly Vector3 m_fromPosition;
    private readonly Quaternion m_fromRotation;
    private readonly Vector3 m_fromScale;
    private readonly FlightPath m_flightPath;

    public MotionTarget(Transform a_transform, Vector3 a_position, Quaternion a_rotation, Vector3 a_scale, FlightPath a_flightPath)
    {
        m_transform = a_transform;
        m_fromPosition = a_transform.localPosition;
        m_fromRotation = a_transform.localRotation;
        m_fromScale = a_transform.localScale;
        Position = a_position;
        Rotation = a_rotation;
        Scale = a_scale;
        m_flightPath = a_flightPath;
    }

    public Vector3 Position { get; private set; }
    public Quaternion Rotation { get; private set; }
    public Vector3 Scale { get; private set; }

    /// <summary>
    /// Puts the card a_t of the way along, 1 being its place.
    /// </summary>
    public void Step(float a_t)
    {
        float height = m_flightPath != null ? m_flightPath.Height * Mathf.Sin(Mathf.Clamp01(a_t) * Mathf.PI) : 0f;
        m_transform.localPosition = Vector3.Lerp(m_fromPosition, Position, a_t) + Vector3.up * height;
        m_transform.localRotation = Quaternion.Slerp(m_fromRotation, Rotation, a_t);
        m_transform.localScale = Vector3.Lerp(m_fromScale, Scale, a_t);
    }
}
