// Stand-in for the Unity engine's Animator, AnimatorStateInfo and AnimationEvent: no animation plays;
// the animator keeps the parameters and triggers the code sets (triggers until they are reset) and
// the root motion last set on it. What playing would tell the scripts, a state that has finished or
// an event a clip reaches, the start or a test tells through ExitState and FireEvent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly HashSet<string> m_triggers = new HashSet<string>();
        private readonly Dictionary<int, float> m_floats = new Dictionary<int, float>();
        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        /// <summary>
        /// The root motion of the last frame, given to OnAnimatorMove; stand-in only: set by whoever
        /// plays the motion.
        /// </summary>
        public Vector3 deltaPosition { get; set; }

        public Quaternion deltaRotation { get; set; } = Quaternion.identity;

        public static int StringToHash(string a_name)
        {
            int hash = 0;
            foreach (char c in a_name)
            {
                hash = hash * 31 + c;
            }
            return hash;
        }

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

        public void SetFloat(int a_id, float a_value)
        {
            m_floats[a_id] = a_value;
        }

        public void SetBool(string a_name, bool a_value)
        {
            m_bools[a_name] = a_value;
        }

        public bool GetBool(string a_name)
        {
            bool value;
            return m_bools.TryGetValue(a_name, out value) && value;
        }

        /// <summary>
        /// Stand-in only: the named state has finished playing. The components on the animator's
        /// object are sent OnStateExit with the state's info, as state behaviours hear it.
        /// </summary>
        public void ExitState(string a_name)
        {
            Send("OnStateExit", new AnimatorStateInfo(a_name));
        }

        /// <summary>
        /// Stand-in only: a clip reaches the event; as in Unity, the components on the animator's
        /// object are sent the event's function with the event.
        /// </summary>
        public void FireEvent(AnimationEvent a_event)
        {
            Send(a_event.functionName, a_event);
        }

        private void Send(string a_message, object a_argument)
        {
            foreach (Component component in gameObject.m_components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Host.SendWith(component, a_message, a_argument);
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly int m_shortNameHash;

        internal AnimatorStateInfo(string a_name)
        {
            m_shortNameHash = Animator.StringToHash(a_name);
        }

        public int shortNameHash
        {
            get { return m_shortNameHash; }
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public string stringParameter;
    }
}
