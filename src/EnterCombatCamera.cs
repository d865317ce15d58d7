/*
 * Provides camera values for the combat entry move. Each LateUpdate it copies the pose of its
 * EnterCombatCameraInterpolator onto itself, so the camera it reports on can follow the
 * interpolator's path. It reports that camera's pose and field of view, plus how far ahead of the
 * camera this object's parent lies.
 */
using Fentera;
using Fentera.Cameras;
using UnityEngine;

public class EnterCombatCamera : MonoBehaviour, ICameraProperties
{
    public EnterCombatCameraInterpolator Interpolator { get { return m_interpolator; } }

    [SerializeField] private Camera m_camera;
    [SerializeField] private EnterCombatCameraInterpolator m_interpolator;

    [SerializeField] private GoEaseType m_positionEaseType = GoEaseType.SineInOut;
    [SerializeField] private GoEaseType m_rotationEaseType = GoEaseType.SineInOut;
    [SerializeField] private GoEaseType m_fovEaseType = GoEaseType.SineInOut;
    [SerializeField] private float m_easeDuration = 1.0f;


    void Start()
    {
        // Disabled so it never renders; only its values are read.
        m_camera.enabled = false;
    }

    void LateUpdate()
    {
        Transform _myTransform = transform;
        _myTransform.position = m_interpolator.transform.position;
        _myTransform.rotation = m_interpolator.transform.rotation;
    }

    #region ICameraProperties Implementation
    public Vector3 Position { get { return m_camera.transform.position; } }
    public Quaternion Rotation { get { return m_camera.transform.rotation; } }
    public Vector2 Distance { get
        {
            // Depth of this object's parent along the camera's view direction, e.g. a camera at
            // (0,0,-5) looking down +z with the parent at the origin gives 5; a parent behind the
            // camera gives a negative value.
            float dist = Vector3.Dot(m_camera.transform.forward, transform.parent.position - m_camera.transform.position);
            return new Vector2(dist, dist);
        }
    }
    public float ListenerDistance { get { return 0.0f; } }
    public float FOV { get { return m_camera.fieldOfView; } }
    public void Refresh() { }
    public GoEaseType PositionEaseType { get { return m_positionEaseType; } }
    public GoEaseType RotationEaseType { get { return m_rotationEaseType; } }
    public GoEaseType FOVEaseType { get { return m_fovEaseType; } }
    public float EaseDuration { get { return m_easeDuration; } }
    #endregion
}
