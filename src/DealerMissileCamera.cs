/*
 * Supplies camera values from a disabled scene camera for CardCamera to blend to or read, and
 * measures each frame how far that camera is from the player.
 */
using Fentera;
using Fentera.Cameras;
using UnityEngine;

public class DealerMissileCamera : MonoBehaviour, ICameraProperties
{

    [SerializeField] private Camera m_camera;

    private float m_distance;
    [SerializeField] private GoEaseType m_positionEaseType = GoEaseType.SineInOut;
    [SerializeField] private GoEaseType m_rotationEaseType = GoEaseType.SineInOut;
    [SerializeField] private GoEaseType m_fovEaseType = GoEaseType.SineInOut;
    [SerializeField] private float m_easeDuration = 1.0f;


    void Start()
    {
        // Disabled so it never renders; its transform and field of view are only read as data.
        m_camera.enabled = false;
    }

    void LateUpdate()
    {
        UpdateCameraTransform();
    }

    void UpdateCameraTransform()
    {
        // With no player controller the measured distance keeps its previous value, zero at first.
        if (!PlayerController.Instance)
            return;

        m_distance = Vector3.Distance(m_camera.transform.position, PlayerController.Instance.transform.position);
    }

    public Vector3 WorldToViewportPoint(Vector3 a_worldPoint)
    {
        return m_camera.WorldToViewportPoint(a_worldPoint);
    }

    #region ICameraProperties Implementation
    public Vector3 Position { get { return m_camera.transform.position; } }
    public Quaternion Rotation { get { return m_camera.transform.rotation; } }
    /// <summary>
    /// Reports the single measured player distance on both axes.
    /// </summary>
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
