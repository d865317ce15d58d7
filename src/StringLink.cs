using System;
using UnityEngine;

/// <summary>
/// The plain IStringLibraryReader: a key, set in the inspector or by code.
/// </summary>
[Serializable]
public class StringLink : IStringLibraryReader
{
    [SerializeField]
    private string m_key;

    public string Key
    {
        get { return m_key; }
        set { m_key = value; }
    }

    public bool HasKey
    {
        get { return !string.IsNullOrEmpty(m_key); }
    }

    public string GetValue(StringLibrary a_library)
    {
        return a_library.GetValue(m_key);
    }
}
