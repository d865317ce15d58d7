using System;
using System.Collections;
using UnityEngine;

namespace Fentera.Cameras
{
    /// <summary>
    /// The viewpoint between two others while the camera blends from one to the other: each frame
    /// its pose, field of view and distances are the eased mix of both, read as they are then.
    /// </summary>
    public class CameraBlend : ICameraProperties
    {
        private ICameraProperties m_from;
        private ICameraProperties m_to;
        private float m_t;

        public Vector3 Position { get { return Vector3.Lerp(m_from.Position, m_to.Position, m_t); } }
        public Quaternion Rotation { get { return Quaternion.Slerp(m_from.Rotation, m_to.Rotation, m_t); } }
        public Vector2 Distance { get { return m_from.Distance + (m_to.Distance - m_from.Distance) * m_t; } }
        public float ListenerDistance { get { return Mathf.Lerp(m_from.ListenerDistance, m_to.ListenerDistance, m_t); } }
        public float FOV { get { return Mathf.Lerp(m_from.FOV, m_to.FOV, m_t); } }
        public GoEaseType PositionEaseType { get { return m_to.PositionEaseType; } }
        public GoEaseType RotationEaseType { get { return m_to.RotationEaseType; } }
        public GoEaseType FOVEaseType { get { return m_to.FOVEaseType; } }
        public float EaseDuration { get { return m_to.EaseDuration; } }

        public void Refresh()
        {
        }

        /// <summary>
        /// Runs the blend over a_duration seconds, eased by a_ease (elapsed, start, change,
        /// duration), ending fully at a_to.
        /// </summary>
        public IEnumerator Do(ICameraProperties a_from, ICameraProperties a_to, float a_duration, Func<float, float, float, float, float> a_ease)
        {
            m_from = a_from;
            m_to = a_to;
            for (float elapsed = 0f; elapsed < a_duration; elapsed += Time.deltaTime)
            {
                m_t = a_ease(elapsed, 0f, 1f, a_duration);
                yield return null;
            }
            m_t = 1f;
        }
    }
}
