// Stand-in for NGUI's UIWidget: a drawn element of the UI, which keeps its colour, alpha, material and
// width.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField]
    private Color m_color = Color.white;
    [SerializeField]
    private Material m_material;
    [SerializeField]
    private int m_width = 100;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public float alpha
    {
        get { return m_color.a; }
        set { m_color.a = value; }
    }

    public Material material
    {
        get { return m_material; }
        set { m_material = value; }
    }

    public int width
    {
        get { return m_width; }
    }
}
