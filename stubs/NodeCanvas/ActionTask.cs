// Stand-in for NodeCanvas's ActionTask and ActionTask<T>, in the form this game's copy has:
// ExecuteAction binds the agent and blackboard, calls OnExecute, and EndAction ends the action and
// calls back with its success.
using System;
using System.Collections.Generic;

namespace NodeCanvas.Framework
{
    public abstract class ActionTask : Task
    {
        private Action<bool> m_callback;

        public void ExecuteAction(Agent a_agent, IBlackboard a_blackboard, List<IBlackboard> a_nestedBlackboards, Action<bool> a_callback)
        {
            Bind(a_agent, a_blackboard);
            m_callback = a_callback;
            OnExecute();
        }

        protected virtual void OnExecute()
        {
        }

        public void EndAction()
        {
            EndAction(true);
        }

        public void EndAction(bool a_success)
        {
            if (m_callback != null)
            {
                m_callback(a_success);
            }
        }
    }

    /// <summary>
    /// An action whose agent is a T: the agent's component, when it is one.
    /// </summary>
    public abstract class ActionTask<T> : ActionTask where T : class
    {
        public T agentObject
        {
            get { return m_agent == null ? null : m_agent.Component as T; }
        }
    }
}
