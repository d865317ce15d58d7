// Stand-in for the Unity engine's box collider and rigidbody: nothing is simulated; a box keeps its
// size and centre, and a body keeps whether it is kinematic and the impulses pushed into it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        private readonly List<Vector3> m_impulses = new List<Vector3>();

        public bool isKinematic { get; set; }

        /// <summary>
        /// Stand-in only: the impulses pushed in so far.
        /// </summary>
        public List<Vector3> Impulses
        {
            get { return m_impulses; }
        }

        public void AddForceAtPosition(Vector3 a_force, Vector3 a_position, ForceMode a_mode)
        {
            m_impulses.Add(a_force);
        }
    }
}
