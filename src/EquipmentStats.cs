using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

/// <summary>
/// The counts kept for the equipment cards, one for each kind of stat of each card.
/// </summary>
public class EquipmentStats : MonoBehaviour
{
    private static EquipmentStats m_instance;
    public static EquipmentStats Instance { get { return m_instance; } }

    private List<EquipmentData> m_data = new List<EquipmentData>();
    private List<EquipmentData> m_globalData = new List<EquipmentData>();

    /// <summary>
    /// The count of that stat of that card, started at 0 on first use.
    /// </summary>
    public EquipmentData GetDataForCard(EquipmentCard.EquipmentStatType a_type, string a_cardId)
    {
        EquipmentData data = m_data.Find(a_data => a_data.StatType == a_type && a_data.CardId == a_cardId);
        if (data == null)
        {
            data = new EquipmentData { StatType = a_type, CardId = a_cardId };
            m_data.Add(data);
        }
        return data;
    }

    /// <summary>
    /// The profile's counts, which each challenge's add to when it ends.
    /// </summary>
    public void LoadGlobalData(List<EquipmentData> a_data)
    {
        m_globalData = a_data;
    }

    /// <summary>
    /// The challenge is over: its counts are added to the profile's and start again.
    /// </summary>
    public void ClearChallengeData()
    {
        foreach (EquipmentData data in m_data)
        {
            EquipmentData global = m_globalData.Find(a_global => a_global.StatType == data.StatType && a_global.CardId == data.CardId);
            if (global == null)
            {
                m_globalData.Add(global = new EquipmentData { StatType = data.StatType, CardId = data.CardId });
            }
            global.Count += data.Count;
        }
        m_data.Clear();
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
