// Stand-in for NGUI's UIGrid: lays its active children out in a column, one cell height apart, or
// when horizontal in a row, one cell width apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    [SerializeField]
    private float m_cellHeight = 50f;
    [SerializeField]
    private bool m_horizontal;

    public void Reposition()
    {
        int cell = 0;
        foreach (Transform child in transform.m_children)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = m_horizontal ? new Vector3(cellWidth * cell++, 0f, 0f) : new Vector3(0f, -m_cellHeight * cell++, 0f);
            }
        }
    }
}
