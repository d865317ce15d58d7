// Stand-in for NGUI's UITexture: a widget showing part of a texture, chosen by its UV rectangle.
using UnityEngine;

public class UITexture : UIRect
{
    [SerializeField]
    private Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);

    public Rect uvRect
    {
        get { return m_uvRect; }
        set { m_uvRect = value; }
    }
}
