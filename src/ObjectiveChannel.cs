using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A line of objectives shown to the player one at a time: the one at its index is current.
/// </summary>
public class ObjectiveChannel : ScriptableObject
{
    [Serializable]
    public class Objective
    {
        public enum StateType
        {
            Active,
            Complete,
            Failed
        }

        public StateType State { get; private set; }

        public void SetState(StateType a_state)
        {
            State = a_state;
        }
    }

    [SerializeField]
    private List<Objective> m_objectives = new List<Objective>();

    private int m_index;

    public void SetIndex(int a_index)
    {
        m_index = a_index;
    }

    /// <summary>
    /// The objective at the index; null when the index is outside the line.
    /// </summary>
    public Objective CurrentObjective
    {
        get { return m_index >= 0 && m_index < m_objectives.Count ? m_objectives[m_index] : null; }
    }
}
