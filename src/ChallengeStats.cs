/*
 * Keeps one CombatStatsData per finished combat and counts how many enemy or friendly AIs of given
 * creature types were killed across all of them. Init or Load must run first, since m_data stays
 * null until then and every member reads it.
 */
using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

public class ChallengeStats : MonoBehaviour
{
    static ChallengeStats m_instance;

    private ChallengeStatsData m_data;



    public static ChallengeStats Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Lazily flattens the enemy kill lists of every stored combat, in insertion order.
    /// </summary>
    private IEnumerable<int> EnemyAIKilled
    {
        get
        {
            for (int i = 0; i < m_data.CombatStatsData.Count; ++i)
            {
                CombatStatsData combatStatsData = m_data.CombatStatsData[i];

                for (int j = 0; j < combatStatsData.EnemyAIKilled.Count; ++j)
                {
                    yield return combatStatsData.EnemyAIKilled[j];
                }
            }
        }
    }

    private IEnumerable<int> FriendlyAIKilled
    {
        get
        {
            for (int i = 0; i < m_data.CombatStatsData.Count; ++i)
            {
                CombatStatsData combatStatsData = m_data.CombatStatsData[i];

                for (int j = 0; j < combatStatsData.FriendlyAIKilled.Count; ++j)
                {
                    yield return combatStatsData.FriendlyAIKilled[j];
                }
            }
        }
    }



    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        // Clears the static reference only if it still points here, so a newer instance is not
        // unset.
        if (m_instance == this)
        {
            m_instance = null;
        }
    }

    public void Init()
    {
        m_data = new ChallengeStatsData();
    }

    /// <summary>
    /// Returns a new object built from m_data rather than m_data itself.
    /// </summary>
    public ChallengeStatsData Save()
    {
        return new ChallengeStatsData(m_data);
    }

    public void Load(ChallengeStatsData a_data)
    {
        m_data = new ChallengeStatsData(a_data);
    }

    public void AddCombatStats(CombatStatsData a_combatStatsData)
    {
        m_data.CombatStatsData.Add(a_combatStatsData);
    }

    public int GetEnemyAIOfTypeKilledCount(CreatureType a_creatureType)
    {
        return GetAIOfTypeKilledCount(a_creatureType, EnemyAIKilled);
    }

    public int GetFriendlyAIOfTypeKilledCount(CreatureType a_creatureType)
    {
        return GetAIOfTypeKilledCount(a_creatureType, FriendlyAIKilled);
    }

    /// <summary>
    /// A kill counts when its type shares any bit with the requested type. With a mask that
    /// combines two creature types, kills of either type are counted.
    /// </summary>
    private int GetAIOfTypeKilledCount(CreatureType a_creatureType, IEnumerable<int> a_source)
    {
        int result = 0;

        foreach (int type in a_source)
        {
            CreatureType castType = (CreatureType)type;

            if ((castType & a_creatureType) != 0)
            {
                result++;
            }
        }

        return result;
    }
}
