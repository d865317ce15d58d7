using System;
using UnityEngine;

/// <summary>
/// The pages of the pause menu. The pause page is the pause menu itself; each other page is pushed
/// over it, and moving to another state first pops the page shown.
/// </summary>
public class PauseMenuManager : MonoBehaviour
{
    [Serializable]
    public class State
    {
        public enum StateName
        {
            Pause,
            Controls,
            Controller,
            Credits
        }

        public StateName Name;
        public Menu Menu;
    }

    [SerializeField]
    private State[] m_states = new State[0];

    private State m_current;

    public void SetState(State.StateName a_name)
    {
        if (m_current != null)
        {
            MenuManager.Instance.Pop(m_current.Menu.Priority);
        }
        m_current = Array.Find(m_states, a_state => a_state.Name == a_name);
        if (m_current != null)
        {
            MenuManager.Instance.Push(m_current.Menu);
        }
    }
}
