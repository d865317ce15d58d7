// Stand-in for the Unity engine's Light: keeps its intensity; nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        [SerializeField]
        private float m_intensity = 1f;

        public float intensity
        {
            get { return m_intensity; }
            set { m_intensity = value; }
        }
    }
}
