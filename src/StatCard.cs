/*
 * Finds, on Awake, the child of the player's object whose name equals the serialized stat name and
 * reads its value through IStat<float>. It turns that stat's OnUpdated into this card's two
 * events, raised in order. Both int and float stats are hooked, since each is its own component
 * type.
 */
using System;
using UnityEngine;

/// <summary>
/// A card that shows one of the player's stats, found by its name, and tells when the stat changes.
/// </summary>
public class StatCard : Card
{
    public event Action<StatCard> OnStatUpdated;
    public event Action<StatCard> OnStatChangeShown;

    [SerializeField]
    private string m_statName = "Gold";

    private IStat<float> m_stat;

    public string IconName
    {
        // For the default "Gold" this gives "icon_gold".
        get { return "icon_" + m_statName.ToLowerInvariant(); }
    }

    public string GetStatValueString()
    {
        // The "0.##" format keeps at most two decimals and drops trailing zeros: 12.5 reads "12.5"
        // and 3.0 reads "3". It is empty when Awake found no child of that name.
        return m_stat == null ? string.Empty : m_stat.Get().ToString("0.##");
    }

    /// <summary>
    /// Needs Player.Instance to be set before this card wakes.
    /// </summary>
    private void Awake()
    {
        foreach (Transform stat in Player.Instance.transform)
        {
            if (stat.name == m_statName)
            {
                m_stat = stat.GetComponent<IStat<float>>();
                Stat<int> intStat = stat.GetComponent<Stat<int>>();
                if (intStat != null)
                {
                    // The change's modifier and difference are dropped; only the card itself is
                    // passed on.
                    intStat.OnUpdated += (a_mod, a_diff) => Updated();
                }
                Stat<float> floatStat = stat.GetComponent<Stat<float>>();
                if (floatStat != null)
                {
                    floatStat.OnUpdated += (a_mod, a_diff) => Updated();
                }
            }
        }
    }

    private void Updated()
    {
        // OnStatUpdated always fires before OnStatChangeShown.
        if (OnStatUpdated != null)
        {
            OnStatUpdated(this);
        }
        if (OnStatChangeShown != null)
        {
            OnStatChangeShown(this);
        }
    }
}
