// Stand-in for the Unity engine's ParticleSystem: keeps whether it plays and emits; no particles are
// simulated, so there are none to clear.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct EmissionModule
        {
            private readonly ParticleSystem m_system;

            internal EmissionModule(ParticleSystem a_system)
            {
                m_system = a_system;
            }

            public bool enabled
            {
                get { return m_system.m_emissionEnabled; }
                set { m_system.m_emissionEnabled = value; }
            }
        }

        [SerializeField]
        private bool m_emissionEnabled = true;
        private bool m_stopped;

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool isStopped
        {
            get { return m_stopped; }
        }

        public void Play(bool a_withChildren)
        {
            m_stopped = false;
        }

        public void Stop(bool a_withChildren)
        {
            m_stopped = true;
        }

        public void Clear(bool a_withChildren)
        {
        }
    }
}
