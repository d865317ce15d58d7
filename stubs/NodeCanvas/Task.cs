// Stand-in for NodeCanvas's Task, the base of the graph tasks: the owner system that runs it, its
// label, and the binding of its agent and of its BBParameters to a blackboard.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NodeCanvas.Framework
{
    public abstract class Task
    {
        /// <summary>
        /// Lets the task run without an agent.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class)]
        public sealed class AllowNullAgentAttribute : Attribute
        {
        }

        private ITaskSystem m_ownerSystem;
        internal Agent m_agent;
        internal IBlackboard m_blackboard;
        internal Node m_node;

        /// <summary>
        /// A new task gets an unbound parameter in each BBParameter field left null.
        /// </summary>
        protected Task()
        {
            foreach (FieldInfo field in GetFields(GetType()))
            {
                if (typeof(BBParameter).IsAssignableFrom(field.FieldType) && field.GetValue(this) == null)
                {
                    field.SetValue(this, Activator.CreateInstance(field.FieldType));
                }
            }
        }

        public ITaskSystem ownerSystem
        {
            get { return m_ownerSystem; }
        }

        protected IBlackboard blackboard
        {
            get { return m_blackboard; }
        }

        protected List<IBlackboard> nestedBlackboards
        {
            get { return null; }
        }

        /// <summary>
        /// The graph node that holds the task.
        /// </summary>
        public Node node
        {
            get { return m_node; }
        }

        /// <summary>
        /// The names of the icons the editor shows on the task.
        /// </summary>
        public virtual IEnumerable<string> IconNames
        {
            get { yield break; }
        }

        public void SetOwnerSystem(ITaskSystem a_ownerSystem)
        {
            m_ownerSystem = a_ownerSystem;
        }

        protected virtual string info
        {
            get { return GetType().Name; }
        }

        public string summaryInfo
        {
            get { return info; }
        }

        /// <summary>
        /// Binds the agent, and the BBParameters of the task (and of its fields marked
        /// IncludeParseVariables) to the blackboard.
        /// </summary>
        internal void Bind(Agent a_agent, IBlackboard a_blackboard)
        {
            m_agent = a_agent;
            m_blackboard = a_blackboard;
            Bind(this, a_blackboard);
        }

        /// <summary>
        /// The tasks held in a_task's fields, and theirs in turn.
        /// </summary>
        public static IEnumerable<Task> GetTasks(Task a_task)
        {
            foreach (FieldInfo field in GetFields(a_task.GetType()))
            {
                object value = field.GetValue(a_task);
                IEnumerable<Task> held = value is Task ? new[] { (Task)value } : value as IEnumerable<Task>;
                if (held == null)
                {
                    continue;
                }
                foreach (Task task in held)
                {
                    if (task == null)
                    {
                        continue;
                    }
                    yield return task;
                    foreach (Task nested in GetTasks(task))
                    {
                        yield return nested;
                    }
                }
            }
        }

        private static void Bind(object a_target, IBlackboard a_blackboard)
        {
            foreach (FieldInfo field in GetFields(a_target.GetType()))
            {
                object value = field.GetValue(a_target);
                BBParameter parameter = value as BBParameter;
                if (parameter != null)
                {
                    parameter.m_blackboard = a_blackboard;
                }
                else if (value != null && field.IsDefined(typeof(IncludeParseVariablesAttribute), true))
                {
                    Bind(value, a_blackboard);
                }
            }
        }

        private static IEnumerable<FieldInfo> GetFields(Type a_type)
        {
            for (Type type = a_type; type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }
    }
}
