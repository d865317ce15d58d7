// Stand-in for NGUI's EventDelegate: a target component and the name of its method, which Execute calls.
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [SerializeField]
    private MonoBehaviour m_target;

    [SerializeField]
    private string m_methodName;

    public EventDelegate(MonoBehaviour a_target, string a_methodName)
    {
        m_target = a_target;
        m_methodName = a_methodName;
    }

    /// <summary>
    /// Calls the method; false when there is no live target or no such method.
    /// </summary>
    public bool Execute()
    {
        MethodInfo method = m_target == null ? null : Host.FindMessage(m_target.GetType(), m_methodName);
        if (method == null)
        {
            return false;
        }
        method.Invoke(m_target, null);
        return true;
    }
}
