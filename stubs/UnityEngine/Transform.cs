// Stand-in for the Unity engine's Transform: the hierarchy, and local and world position, rotation
// and scale. Setting a parent keeps the world position, rotation and scale, as Unity's parent setter does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent and a child list for each transform, and derives world position, rotation and
    /// scale from the local values through the parent chain.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition = Vector3.zero;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 position = this.position;
                Quaternion rotation = this.rotation;
                Vector3 scale = lossyScale;
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                m_parent = value;
                if (value != null)
                {
                    value.m_children.Add(this);
                }
                this.position = position;
                this.rotation = rotation;
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                m_localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
                gameObject.RefreshActive();
            }
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }

        public void SetPositionAndRotation(Vector3 a_position, Quaternion a_rotation)
        {
            position = a_position;
            rotation = a_rotation;
        }

        /// <summary>
        /// Moves by a_translation along the transform's own axes.
        /// </summary>
        public void Translate(Vector3 a_translation)
        {
            position = position + rotation * a_translation;
        }

        public Vector3 TransformPoint(Vector3 a_point)
        {
            Vector3 point = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, a_point);
            return m_parent == null ? point : m_parent.TransformPoint(point);
        }

        public Vector3 InverseTransformPoint(Vector3 a_point)
        {
            Vector3 point = (m_parent == null ? a_point : m_parent.InverseTransformPoint(a_point)) - m_localPosition;
            point = Quaternion.Inverse(m_localRotation) * point;
            return new Vector3(point.x / m_localScale.x, point.y / m_localScale.y, point.z / m_localScale.z);
        }

        /// <summary>
        /// The children, as they were when the walk began.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Unity's enumerator reads children by index as it goes, so reparenting one during a
            // loop skips the next; walking this copy skips none.
            return m_children.ToArray().GetEnumerator();
        }
    }
}
