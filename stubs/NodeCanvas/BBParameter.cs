// Stand-in for NodeCanvas's BBParameter: a task's value that is either held in place or, with
// useBlackboard, read from and written to the blackboard variable of its name.
namespace NodeCanvas.Framework
{
    public abstract class BBParameter
    {
        internal IBlackboard m_blackboard;

        private string m_name;
        private bool m_useBlackboard;

        public string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public bool useBlackboard
        {
            get { return m_useBlackboard; }
            set { m_useBlackboard = value; }
        }

        /// <summary>
        /// Set to use the blackboard with no variable chosen.
        /// </summary>
        public bool isNone
        {
            get { return m_useBlackboard && string.IsNullOrEmpty(m_name); }
        }
    }

    public class BBParameter<T> : BBParameter
    {
        private T m_value;

        public BBParameter()
        {
        }

        public BBParameter(T a_value)
        {
            m_value = a_value;
        }

        /// <summary>
        /// A bound variable that the blackboard does not hold, or holds as another type, reads as
        /// default(T), as does no variable chosen.
        /// </summary>
        public T value
        {
            get
            {
                if (useBlackboard && m_blackboard != null)
                {
                    object variable = isNone ? null : m_blackboard.GetValue(name);
                    return variable is T ? (T)variable : default(T);
                }
                return m_value;
            }
            set
            {
                if (useBlackboard && m_blackboard != null)
                {
                    m_blackboard.SetValue(name, value);
                }
                else
                {
                    m_value = value;
                }
            }
        }

        public bool isNull
        {
            get { return value == null; }
        }

        /// <summary>
        /// The variable's name in angle brackets when bound, else the value.
        /// </summary>
        public override string ToString()
        {
            if (useBlackboard)
            {
                return "<" + name + ">";
            }
            return m_value == null ? "null" : m_value.ToString();
        }

        public static implicit operator T(BBParameter<T> a_parameter)
        {
            return a_parameter.value;
        }

        public static implicit operator BBParameter<T>(T a_value)
        {
            return new BBParameter<T>(a_value);
        }
    }
}
