// Stand-in for NodeCanvas's ConditionTask and ConditionList in this game's form: CheckCondition binds
// the agent and blackboard and asks the condition; a list holds when all of its conditions hold.
using System.Collections.Generic;

namespace NodeCanvas.Framework
{
    public abstract class ConditionTask : Task
    {
        public bool CheckCondition(Agent a_agent, IBlackboard a_blackboard, List<IBlackboard> a_nestedBlackboards)
        {
            Bind(a_agent, a_blackboard);
            return OnCheck();
        }

        protected abstract bool OnCheck();
    }

    public class ConditionList : ConditionTask
    {
        public List<ConditionTask> conditions = new List<ConditionTask>();

        protected override bool OnCheck()
        {
            return conditions.TrueForAll(a_condition => a_condition.CheckCondition(m_agent, m_blackboard, null));
        }
    }

    public interface ITaskAssignable<T> where T : Task
    {
        Task task { get; set; }
    }

    /// <summary>
    /// What a graph sends to its owner as an event.
    /// </summary>
    public class EventData
    {
    }

    /// <summary>
    /// A task's agent that stands for a component.
    /// </summary>
    public interface IAgentComponent
    {
        UnityEngine.Component Component { get; }
    }
}

namespace NodeCanvas.Framework.Internal
{
}
