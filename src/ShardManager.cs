using System;
using System.Collections;
using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

/// <summary>
/// The shards: the bet on the table and the card templates that show shards.
/// </summary>
public class ShardManager : MonoBehaviour
{
    private static ShardManager m_instance;
    public static ShardManager Instance { get { return m_instance; } }

    private readonly List<ShardCardTemplateComponent> m_templates = new List<ShardCardTemplateComponent>();
    private readonly List<string> m_pendingShards = new List<string>();
    private string m_currentBet;

    [SerializeField]
    private float m_animationTime = 0.5f;

    /// <summary>
    /// The instance id of the card the shards are bet on, if any.
    /// </summary>
    public bool HasBet
    {
        get { return !string.IsNullOrEmpty(m_currentBet); }
    }

    /// <summary>
    /// The bet of the saved run, or none without one.
    /// </summary>
    public void LoadShards(SaveData a_saveData)
    {
        m_currentBet = a_saveData != null ? a_saveData.ShardBet : null;
    }

    /// <summary>
    /// The challenge is over: the bet on it is gone.
    /// </summary>
    public void OnChallengeEnd()
    {
        m_currentBet = null;
    }

    /// <summary>
    /// The shards won are activated one after another, unless the run ended in a death, which loses
    /// them.
    /// </summary>
    public IEnumerator ActivatePending(PlayerDeathType a_deathType)
    {
        foreach (string shard in m_pendingShards)
        {
            if (a_deathType == PlayerDeathType.None)
            {
                Debug.Log("Shard activated: " + shard);
            }
            yield return new WaitForSeconds(m_animationTime);
        }
        m_pendingShards.Clear();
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
        if (a_callback != null)
        {
            a_callback();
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
