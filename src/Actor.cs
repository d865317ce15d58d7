using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A creature in combat, which runs its actions: each frame it begins the actions that the posted
/// stimuli call for, then processes the running ones.
/// </summary>
public class Actor : MonoBehaviour
{
    internal readonly List<global::Fentera.Action> m_running = new List<global::Fentera.Action>();
    private readonly Queue<StimulusAntiBully> m_stimuli = new Queue<StimulusAntiBully>();

    /// <summary>
    /// The first running action that is a T, or null.
    /// </summary>
    public T GetRunningAction<T>() where T : class
    {
        foreach (global::Fentera.Action action in m_running)
        {
            T found = action as T;
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Its action begins on the actor's next update.
    /// </summary>
    public void PostStimulus(StimulusAntiBully a_stimulus)
    {
        m_stimuli.Enqueue(a_stimulus);
    }

    private void Update()
    {
        while (m_stimuli.Count > 0)
        {
            m_stimuli.Dequeue().Action.Begin();
        }
        foreach (global::Fentera.Action action in m_running.ToArray())
        {
            action.Process();
        }
    }
}
