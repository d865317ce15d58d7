using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in every language: the keys of its entries, and for each locale the values in
/// the entries' order.
/// </summary>
public class GlobalStringLibrary : MonoBehaviour
{
    [Serializable]
    public class Entry
    {
        public string Key;
    }

    private static GlobalStringLibrary m_instance;
    public static GlobalStringLibrary Instance { get { return m_instance; } }

    [SerializeField]
    private List<Entry> m_entries = new List<Entry>();
    [SerializeField]
    private List<Locale> m_locales = new List<Locale>();

    public List<Entry> Entries
    {
        get { return m_entries; }
    }

    public List<Locale> Locales
    {
        get { return m_locales; }
    }

    /// <summary>
    /// The key's text in the current language, else in the first locale; a key with no entry reads as
    /// itself.
    /// </summary>
    public string Localise(string a_key)
    {
        int index = m_entries.FindIndex(a_entry => a_entry.Key == a_key);
        if (index == -1 || m_locales.Count == 0)
        {
            return a_key;
        }
        string language = LanguageManager.Instance != null ? LanguageManager.Instance.CurrentLanguage : null;
        Locale locale = m_locales.Find(a_locale => a_locale.Language == language) ?? m_locales[0];
        return locale.Values[index];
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
