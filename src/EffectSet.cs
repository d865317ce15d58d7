using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named effects, each a prefab whose parts play on a model when it is triggered.
/// </summary>
[Serializable]
public class EffectSet
{
    [Serializable]
    public class Entry
    {
        public string Name;
        public GameObject Prefab;
    }

    [SerializeField]
    private List<Entry> m_entries = new List<Entry>();

    /// <summary>
    /// Plays the named effect at the model, only its parts on a_channel unless that is None; an
    /// unknown name plays nothing.
    /// </summary>
    public void Trigger(string a_name, Model a_model, EffectContext? a_context, EffectController.EffectChannel a_channel)
    {
        Entry entry = m_entries.Find(a_entry => a_entry.Name == a_name);
        if (entry == null)
        {
            return;
        }
        GameObject effect = (GameObject)PoolManager.Instance[entry.Prefab].Get(a_model.transform);
        foreach (EffectController part in effect.GetComponentsInChildren<EffectController>())
        {
            if (a_channel == EffectController.EffectChannel.None || part.Channel() == a_channel)
            {
                part.Init(new EffectInstance(), null, a_model, a_context);
            }
        }
    }
}
