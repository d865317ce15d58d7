using System;
using UnityEngine;

/// <summary>
/// A colour and its replacement for colour-blind players, chosen by the profile's "COLORBLIND" key.
/// </summary>
[Serializable]
public class ColorblindMapping
{
    public const string Key = "COLORBLIND";

    [SerializeField]
    private Color m_color = Color.white;
    [SerializeField]
    private Color m_colorblindColor = Color.white;

    public Color GetCurrentColor()
    {
        bool colorblind = ProfileManager.Instance != null && ProfileManager.Instance.Profile != null && ProfileManager.Instance.Profile.KeyData.GetInt(Key, 0) != 0;
        return colorblind ? m_colorblindColor : m_color;
    }
}
