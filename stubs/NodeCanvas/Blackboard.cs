// Stand-in for NodeCanvas's Blackboard and IBlackboard: named variables that BBParameters read and
// write.
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public interface IBlackboard
    {
        object GetValue(string a_name);
        void SetValue(string a_name, object a_value);
    }

    public class Blackboard : MonoBehaviour, IBlackboard
    {
        private readonly Dictionary<string, object> m_variables = new Dictionary<string, object>();

        /// <summary>
        /// Null when there is no such variable.
        /// </summary>
        public object GetValue(string a_name)
        {
            object value;
            m_variables.TryGetValue(a_name, out value);
            return value;
        }

        public void SetValue(string a_name, object a_value)
        {
            m_variables[a_name] = a_value;
        }
    }
}
