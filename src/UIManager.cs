using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The interface's manager, which holds the library of the interface's texts.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static readonly StringLibrary m_stringLibrary = new StringLibrary(new Dictionary<string, string>
    {
        { "stat_gain", "+{0} {1}" },
        { "stat_loss", "-{0} {1}" },
        { "stat_gold", "Gold" },
        { "stat_food", "Food" },
        { "stat_fame", "Fame" },
        { "stat_health", "Health" },
        { "stat_maxhealth", "Max Health" },
        { "stat_defencemelee", "Melee Defence" },
        { "stat_defenceranged", "Ranged Defence" },
        { "stat_companionhealth", "Companion Health" },
        { "stat_companionmaxhealth", "Companion Max Health" },
    });

    public static StringLibrary StringLibrary
    {
        get { return m_stringLibrary; }
    }
}
