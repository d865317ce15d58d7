/*
 * Provides fixed camera values from a disabled scene camera for CardCamera to blend to, keeping
 * that camera m_distance back along its parent's local -z axis.
 */
using Fentera;
using Fentera.Cameras;
using UnityEngine;

public class FixedCamera : MonoBehaviour, ICameraProperties
{
    public Camera Camera
    {
        get { return m_camera; }
    }

 /// <summary>
 /// Protected so subclasses can change it; the next LateUpdate applies the new value.
 /// </summary>
 [SerializeField] protected float m_distance = 4.0f;

    [SerializeField] private Camera m_camera;

    [SerializeField] private GoEaseType m_positionEaseType = GoEaseType.SineInOut;
    [SerializeField] private GoEaseType m_rotationEaseType = GoEaseType.SineInOut;
    [SerializeField] private GoEaseType m_fovEaseType = GoEaseType.SineInOut;
    [SerializeField] private float m_easeDuration = 1.0f;


    void Start()
    {
        // Disabled so it never renders; only its pose and field of view are read.
        m_camera.enabled = false;
    }

    void LateUpdate()
    {
        UpdateCameraTransform();
    }

    void UpdateCameraTransform()
    {
        // Rewritten every LateUpdate, so any other local position set on the camera is overridden,
        // e.g. m_distance 4 gives (0, 0, -4).
        m_camera.transform.localPosition = new Vector3(0.0f, 0.0f, -m_distance);
    }

    public Vector3 WorldToViewportPoint(Vector3 a_worldPoint)
    {
        return m_camera.WorldToViewportPoint(a_worldPoint);
    }

    #region ICameraProperties Implementation
    public Vector3 Position { get { return m_camera.transform.position; } }
    public Quaternion Rotation { get { return m_camera.transform.rotation; } }
    public Vector2 Distance { get { return new Vector2(m_distance, m_distance); } }
    public float ListenerDistance { get { return 0.0f; } }
    public float FOV { get { return m_camera.fieldOfView; } }
    public void Refresh() { }
    public GoEaseType PositionEaseType { get { return m_positionEaseType; } }
    public GoEaseType RotationEaseType { get { return m_rotationEaseType; } }
    public GoEaseType FOVEaseType { get { return m_fovEaseType; } }
    public float EaseDuration { get { return m_easeDuration; } }
    #endregion
}
