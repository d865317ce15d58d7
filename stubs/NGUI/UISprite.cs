// Stand-in for NGUI's UISprite: a widget showing a sprite of its atlas, chosen by name.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    private string m_spriteName = string.Empty;

    public string spriteName
    {
        get { return m_spriteName; }
        set { m_spriteName = value; }
    }
}
