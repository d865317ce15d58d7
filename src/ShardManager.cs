using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shards: the bet on the table and the card templates that show shards.
/// </summary>
public class ShardManager : MonoBehaviour
{
    private static ShardManager m_instance;
    public static ShardManager Instance { get { return m_instance; } }

    private readonly List<ShardCardTemplateComponent> m_templates = new List<ShardCardTemplateComponent>();
    private Card m_currentBet;

    public bool HasBet
    {
        get { return m_currentBet != null; }
    }

    public void Add(ShardCardTemplateComponent a_template)
    {
        m_templates.Add(a_template);
    }

    public void Remove(ShardCardTemplateComponent a_template)
    {
        m_templates.Remove(a_template);
    }

    /// <summary>
    /// The bet is lost; a_callback runs after.
    /// </summary>
    public IEnumerator LoseBet(Action a_callback)
    {
        m_currentBet = null;
        yield return null;
        a_callback();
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
