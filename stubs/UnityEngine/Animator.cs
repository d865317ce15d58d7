// Stand-in for the Unity engine's Animator: no animation plays; it keeps the triggers the code sets
// until they are reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly HashSet<string> m_triggers = new HashSet<string>();

        public void SetTrigger(string a_name)
        {
            m_triggers.Add(a_name);
        }

        public void ResetTrigger(string a_name)
        {
            m_triggers.Remove(a_name);
        }

        /// <summary>
        /// Stand-in only: whether the trigger is set.
        /// </summary>
        public bool IsTriggerSet(string a_name)
        {
            return m_triggers.Contains(a_name);
        }
    }
}
