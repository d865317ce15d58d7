/*
 * Keeps the utility cards a player has chosen as a list of modifier entries, each pairing a card
 * with its modifier prefab. Static Add, Remove and Contains edit a Data instance directly. An
 * instance then takes that Data through Init, which loads each entry's prefab, and later
 * CreateUtilityModifiers spawns one modifier under this object per entry and sets the card as its
 * owner. Init must run first, since CreateUtilityModifiers reads the stored data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Manages modifiers
/// </summary>
public class Utilities : MonoBehaviour
{
    /// <summary>
    /// Data structure for modifier resources
    /// </summary>
    [Serializable]
    public class ModifierData : Modifier.Data<UtilityCard>
    {
    }

    /// <summary>
    /// Data structure for modifier resources
    /// </summary>
    [Serializable]
    public class Data
    {
        public IEnumerable<UtilityCard> UtilityCards
        {
            get
            {
                // Yields each entry's card in list order, including entries whose prefab is null.
                for (int i = 0; i < ModifierData.Count; i++)
                {
                    yield return ModifierData[i].Card;
                }
            }
        }

        /// <summary>
        /// List of modifier data
        /// </summary>
        public List<ModifierData> ModifierData = new List<ModifierData>();
    }

    private Data m_data;

    /// <summary>
    /// The list of active modifiers
    /// </summary>
    private Modifier[] m_modifiers;

    /// <summary>
    /// Initialize the modifier monobehaviour with initialization data
    /// </summary>
    public void Init(Data a_data)
    {
        m_data = a_data;

        if (m_data.ModifierData != null)
        {
            for (int i = 0; i < m_data.ModifierData.Count; i++)
            {
                Utilities.ModifierData mod = m_data.ModifierData[i];
                if (mod != null && mod.Prefab != null)
                {
                    mod.Load();
                }
            }
        }
    }

    /// <summary>
    /// Create the modifiers in the scene. Done after validation
    /// </summary>
    public void CreateUtilityModifiers()
    {
        if (m_data.ModifierData != null)
        {
            // The array matches the list length, so an entry without a prefab leaves a null slot
            // at its index; three entries with the second lacking a prefab give modifier, null,
            // modifier.
            m_modifiers = new Modifier[m_data.ModifierData.Count];

            for (int i = 0; i < m_data.ModifierData.Count; i++)
            {
                ModifierData mod = m_data.ModifierData[i];

                if (mod.Prefab != null)
                {
                    m_modifiers[i] = ObjectUtils.Instantiate(mod.Load(), transform, true);
                    m_modifiers[i].Owner = mod.Card;
                }
            }
        }
    }

    public static void Add(Data a_data, UtilityCard a_card)
    {
        // Add does not check Contains, so the same card can be added more than once.
        ModifierData mod = new ModifierData
        {
            Prefab = a_card.Modifier,
            Card = a_card,
        };

        a_data.ModifierData.Add(mod);
    }

    public static void Remove(Data a_data, UtilityCard a_card)
    {
        for (int i = 0; i < a_data.ModifierData.Count; i++)
        {
            // Only the first entry for the card is removed; any later duplicates stay in the list.
            if (a_data.ModifierData[i].Card == a_card)
            {
                a_data.ModifierData.RemoveAt(i);
                break;
            }
        }
    }

    public static bool Contains(Data a_data, UtilityCard a_card)
    {
        for (int i = 0; i < a_data.ModifierData.Count; i++)
        {
            if (a_data.ModifierData[i].Card == a_card)
            {
                return true;
            }
        }
        return false;
    }
}
