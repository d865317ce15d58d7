// Stand-in for NodeCanvas's ActionTask and ActionTask<T>, in the form this game's copy has:
// ExecuteAction binds the agent and blackboard, calls OnExecute, and EndAction ends the action and
// calls back with its success, once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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

        /// <summary>
        /// Runs the routine on the graphs' behaviour in the scene, as the engine runs coroutines.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator a_routine)
        {
            return MonoManager.Current.StartCoroutine(a_routine);
        }

        public void EndAction()
        {
            EndAction(true);
        }

        /// <summary>
        /// Ends the action once: ending it again before it is next run does nothing.
        /// </summary>
        public void EndAction(bool a_success)
        {
            Action<bool> callback = m_callback;
            m_callback = null;
            if (callback != null)
            {
                callback(a_success);
            }
        }
    }

    /// <summary>
    /// An action whose agent is a T: the override when one is set (a value or a blackboard
    /// variable), else the agent it is run with, or that agent's component.
    /// </summary>
    public abstract class ActionTask<T> : ActionTask where T : class
    {
        public BBParameter<T> overrideAgent;

        public BBParameter<T> OverrideAgent
        {
            get { return agentIsOverride ? overrideAgent : null; }
        }

        public bool agentIsOverride
        {
            get { return overrideAgent.useBlackboard || overrideAgent.value != null; }
        }

        public T agent
        {
            get
            {
                if (agentIsOverride)
                {
                    return overrideAgent.value;
                }
                return m_agent == null ? null : (m_agent.Target as T ?? m_agent.Component as T);
            }
        }

        public T agentObject
        {
            get { return agent; }
        }

        /// <summary>
        /// The override as the editor labels it, else "Self".
        /// </summary>
        protected string agentInfo
        {
            get { return agentIsOverride ? overrideAgent.ToString() : "Self"; }
        }
    }

    /// <summary>
    /// The behaviour in the scene that runs the graphs' coroutines, made on first use.
    /// </summary>
    public class MonoManager : MonoBehaviour
    {
        private static MonoManager m_current;

        public static MonoManager Current
        {
            get
            {
                if (m_current == null)
                {
                    m_current = new GameObject("MonoManager").AddComponent<MonoManager>();
                }
                return m_current;
            }
        }
    }
}
