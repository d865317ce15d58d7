using UnityEngine;

/// <summary>
/// A viewpoint that the card camera can take: its pose, field of view and distance, and the eases
/// and time for blending to it.
/// </summary>
public interface ICameraProperties
{
    Vector3 Position { get; }
    Quaternion Rotation { get; }
    Vector2 Distance { get; }
    float ListenerDistance { get; }
    float FOV { get; }
    GoEaseType PositionEaseType { get; }
    GoEaseType RotationEaseType { get; }
    GoEaseType FOVEaseType { get; }
    float EaseDuration { get; }

    /// <summary>
    /// Brings the viewpoint's pose up to date before a blend reads it.
    /// </summary>
    void Refresh();
}
