using System;
using UnityEngine;

/// <summary>
/// What gives a card's trait its number, such as an ability's strength, shown in the trait's text
/// under its key.
/// </summary>
[Serializable]
public class TraitResource
{
    [SerializeField]
    private string m_key = string.Empty;
    [SerializeField]
    private float m_value;

    public string Key
    {
        get { return m_key; }
    }

    public float Value
    {
        get { return m_value; }
    }
}
