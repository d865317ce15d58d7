/*
 * Runs game events as chains: Trigger picks the subscribed listeners whose Type equals the event
 * type, and Respond calls them in order, each one starting the next through the continuation it is
 * handed, until the callback gets the agent. Listeners live on the single instance that Awake
 * registers, and with no instance a trigger calls back at once.
 */
using System;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// The game's events: a triggered event runs the subscribed listeners of its type one after another
/// on its agent, then calls back.
/// </summary>
public class EventManager : MonoBehaviour
{
    private static EventManager m_instance;
    public static EventManager Instance { get { return m_instance; } }

    private readonly List<Fentera.EventListener> m_listeners = new List<Fentera.EventListener>();

    public static void Trigger<T>(Agent a_agent, Action<Agent> a_callback)
    {
        // FindAll copies the matches, so subscribing or unsubscribing during a chain leaves the
        // running chain unchanged.
        List<Fentera.EventListener> listeners = m_instance != null ? m_instance.m_listeners.FindAll(a_listener => a_listener.Type == typeof(T)) : new List<Fentera.EventListener>();
        Respond(listeners, 0, a_agent, a_callback);
    }

    public void Subscribe(Fentera.EventListener a_listener)
    {
        m_listeners.Add(a_listener);
    }

    public static void Unsubscribe(Fentera.EventListener a_listener)
    {
        if (m_instance != null)
        {
            m_instance.m_listeners.Remove(a_listener);
        }
    }

    private static void Respond(List<Fentera.EventListener> a_listeners, int a_index, Agent a_agent, Action<Agent> a_callback)
    {
        if (a_index < a_listeners.Count)
        {
            // With two matches, listener 0 runs, its continuation runs listener 1, and that
            // continuation reaches index 2 and calls a_callback.
            a_listeners[a_index].Respond(a_agent, () => Respond(a_listeners, a_index + 1, a_agent, a_callback));
        }
        else
        {
            a_callback(a_agent);
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
