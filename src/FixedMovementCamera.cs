/*
 * Extends FixedCamera with player-steered panning. After EnableMovement, each unpaused Update
 * shifts a clamped target by the move axis and smooths the local position toward it. At the same
 * time it eases the distance toward m_zoomLevel.
 */
using Fentera;
using Fentera.Cameras;
using UnityEngine;

public class FixedMovementCamera : FixedCamera
{
    [SerializeField] private Vector2 m_xBounds;
    [SerializeField] private Vector2 m_yBounds;
    [SerializeField] private float m_zoomLevel = 1000;
    [SerializeField] private float m_scrollSpeed;

    private float m_startingDistance;
    private Vector3 m_startingPosition;
    private Vector3 m_targetPosition;

    [SerializeField] private Vector3 m_offset = new Vector3(0, 0, -800);
    [SerializeField] private float m_smoothSpeed = 0.3f;
    private Vector3 m_cameraVelocity;
    private float m_zoomVelocity;

    private bool m_update;
    private bool m_paused;

    private void Awake()
    {
        // Starting local position and distance are recorded here so EnableMovement and
        // ResetToStart can restore them.
        m_startingPosition = transform.localPosition;
        m_startingDistance = m_distance;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_update)
        {
            if (MenuManager.Instance.Paused)
            {
                m_paused = true;
            }
            else if (m_paused)
            {
                // On the first frame after the pause ends, velocities are zeroed and movement is
                // skipped, so smoothing restarts from rest.
                m_paused = false;

                m_cameraVelocity = Vector3.zero;
                m_zoomVelocity = 0;
            }
            else
            {
                UpdatePosition();
            }
        }
    }

    void UpdatePosition()
    {
        Vector2 _axis = InputManager.Instance.GetLastAxis(InputAxis.Move);
        // Stick x moves target x and stick y moves target z, per frame; e.g. scroll speed 10 and
        // axis (0.5, -1) add 5 to x and -10 to z before clamping to m_xBounds and m_yBounds as min
        // and max.
        _axis *= m_scrollSpeed;
        m_targetPosition.x += _axis.x;
        m_targetPosition.z += _axis.y;
        m_targetPosition.x = Mathf.Clamp(m_targetPosition.x, m_xBounds.x, m_xBounds.y);
        m_targetPosition.z = Mathf.Clamp(m_targetPosition.z, m_yBounds.x, m_yBounds.y);

        transform.localPosition = Vector3.SmoothDamp(transform.localPosition, m_targetPosition, ref m_cameraVelocity, m_smoothSpeed);
        m_distance = Mathf.SmoothDamp(m_distance, m_zoomLevel, ref m_zoomVelocity, m_smoothSpeed);
    }

    public void EnableMovement(Vector3 a_worldStartPosition)
    {
        transform.localPosition = m_startingPosition;
        m_distance = m_startingDistance;

        Vector3 _localPosActive = Camera.transform.InverseTransformPoint(a_worldStartPosition);
        // The start point is taken into the camera's local space; its x and y become target x and
        // z, height stays at the start, and m_offset is added. Clamping waits for the first
        // update.
        m_targetPosition = new Vector3(_localPosActive.x, m_startingPosition.y, _localPosActive.y) + m_offset;
        m_update = true;
    }

    public void DisableMovement()
    {
        m_update = false;
    }

    public void ResetToStart()
    {
        // Does not stop movement, so while enabled the next updates glide back toward the target.
        transform.localPosition = m_startingPosition;
        m_distance = m_startingDistance;
    }
}
