// Stand-in for the Unity engine's Physics queries, Collider, SphereCollider and RaycastHit: nothing
// is simulated, but the queries really test rays and spheres against the colliders on active
// objects. A sphere collider is a ball of its radius around its center in the object's space.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// Every collider that the ray meets within a_maxDistance.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 a_origin, Vector3 a_direction, float a_maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 direction = a_direction.normalized;
            foreach (Collider collider in Collider.s_active)
            {
                float distance = collider.Raycast(a_origin, direction);
                if (distance <= a_maxDistance)
                {
                    hits.Add(new RaycastHit { collider = collider });
                }
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Every collider that touches the sphere.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 a_position, float a_radius)
        {
            return Collider.s_active.FindAll(a_collider => a_collider.Overlaps(a_position, a_radius)).ToArray();
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> s_active = new List<Collider>();

        /// <summary>
        /// How far along the ray it is met first, or infinity.
        /// </summary>
        internal virtual float Raycast(Vector3 a_origin, Vector3 a_direction)
        {
            return float.PositiveInfinity;
        }

        internal virtual bool Overlaps(Vector3 a_position, float a_radius)
        {
            return false;
        }

        internal override void OnActivated()
        {
            s_active.Add(this);
        }

        internal override void OnDeactivated()
        {
            s_active.Remove(this);
        }

        internal override void OnHostDestroyed()
        {
            s_active.Remove(this);
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField]
        private Vector3 m_center;
        [SerializeField]
        private float m_radius = 0.5f;

        internal override float Raycast(Vector3 a_origin, Vector3 a_direction)
        {
            Vector3 offset = a_origin - transform.TransformPoint(m_center);
            float along = Vector3.Dot(offset, a_direction);
            float discriminant = along * along - offset.sqrMagnitude + m_radius * m_radius;
            if (discriminant < 0f)
            {
                return float.PositiveInfinity;
            }
            // As in Unity, a ray that starts inside the sphere does not meet it.
            float distance = -along - (float)Math.Sqrt(discriminant);
            return distance < 0f ? float.PositiveInfinity : distance;
        }

        internal override bool Overlaps(Vector3 a_position, float a_radius)
        {
            float reach = m_radius + a_radius;
            return (transform.TransformPoint(m_center) - a_position).sqrMagnitude <= reach * reach;
        }
    }
}
