// Stand-in for the Unity engine's NavMeshAgent: nothing walks; the agent keeps the destination, the
// stop and the navmesh areas it may use that the code sets.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }

        public bool isStopped { get; set; }

        /// <summary>
        /// The navmesh areas it may walk, one bit each; all by default.
        /// </summary>
        public int areaMask { get; set; } = -1;

        public bool SetDestination(Vector3 a_target)
        {
            destination = a_target;
            return true;
        }
    }
}
