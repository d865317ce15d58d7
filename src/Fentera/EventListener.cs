using System;
using NodeCanvas.Framework;

namespace Fentera
{
    /// <summary>
    /// A response to one kind of game event: when an event of its type is triggered, it runs its
    /// action on the event's agent, and the event goes on once the action has ended.
    /// </summary>
    [Serializable]
    public class EventListener
    {
        public SerializableSystemType EventType;
        public ActionTask Action;

        private Type m_type;

        public Type Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Reads the event type before the listener subscribes.
        /// </summary>
        public void Init()
        {
            m_type = EventType != null ? EventType.SystemType : null;
        }

        internal void Respond(Agent a_agent, System.Action a_done)
        {
            if (Action == null)
            {
                a_done();
                return;
            }
            Action.ExecuteAction(a_agent, null, null, a_success => a_done());
        }
    }
}
