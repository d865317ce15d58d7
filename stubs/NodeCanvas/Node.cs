// Stand-in for NodeCanvas's graph nodes: a node has its outgoing connections, and an action node
// holds the task it runs (ITaskAssignable).
using System.Collections.Generic;

namespace NodeCanvas.Framework
{
    public class Connection
    {
    }

    public class Node
    {
        public List<Connection> outConnections = new List<Connection>();
    }

    public interface ITaskAssignable
    {
        Task task { get; }
    }

    public class ActionNode : Node, ITaskAssignable
    {
        private Task m_task;

        public Task task
        {
            get { return m_task; }
            set
            {
                m_task = value;
                m_task.m_node = this;
            }
        }
    }
}
