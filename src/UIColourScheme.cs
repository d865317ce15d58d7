using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The interface's colours for its texts, by the key that a text's markup names them with.
/// </summary>
public class UIColourScheme : MonoBehaviour
{
    [Serializable]
    public class TextColour
    {
        public string Key;
        public Color Colour;
    }

    [SerializeField]
    private List<TextColour> m_textColours = new List<TextColour>();

    /// <summary>
    /// The colour of the key, or null when the scheme has none.
    /// </summary>
    public Color? GetTextColour(string a_key)
    {
        TextColour textColour = m_textColours.Find(a_colour => a_colour.Key == a_key);
        return textColour != null ? textColour.Colour : (Color?)null;
    }
}
