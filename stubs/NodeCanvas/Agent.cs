// Stand-in for the Agent of this game's copy of NodeCanvas: what a task acts on, made from any
// object; Component is that object when it is a component.
using UnityEngine;

namespace NodeCanvas.Framework
{
    public class Agent
    {
        private readonly object m_target;

        private Agent(object a_target)
        {
            m_target = a_target;
        }

        public static Agent Make(object a_target)
        {
            return new Agent(a_target);
        }

        public Component Component
        {
            get { return m_target as Component; }
        }

        public bool IsNull
        {
            get { return m_target == null || (m_target is Object && (Object)m_target == null); }
        }

        public GameObject gameObject
        {
            get { return Component != null ? Component.gameObject : null; }
        }

        internal object Target
        {
            get { return m_target; }
        }
    }
}
