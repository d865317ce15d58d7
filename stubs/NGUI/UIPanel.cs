// Stand-in for NGUI's UIPanel: the region that clips the widgets under it, kept as set: the clip
// region (centre x, y, width z, height w), its soft edge and its offset, which scrolling moves.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField]
    private Vector4 m_baseClipRegion;
    [SerializeField]
    private Vector2 m_clipSoftness;
    [SerializeField]
    private Vector2 m_clipOffset;

    public Vector4 baseClipRegion
    {
        get { return m_baseClipRegion; }
        set { m_baseClipRegion = value; }
    }

    public Vector2 clipSoftness
    {
        get { return m_clipSoftness; }
        set { m_clipSoftness = value; }
    }

    public Vector2 clipOffset
    {
        get { return m_clipOffset; }
        set { m_clipOffset = value; }
    }
}
