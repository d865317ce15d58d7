// Stand-in for NGUI's UIGrid: lays its active children out in a column, one cell height apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    [SerializeField]
    private float m_cellHeight = 50f;

    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform.m_children)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0f, -m_cellHeight * row++, 0f);
            }
        }
    }
}
