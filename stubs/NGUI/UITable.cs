// Stand-in for NGUI's UITable: lays its active children out in a column, each a row's height plus the
// padding below the one before, at once or, when repositionNow is set, on its next update.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    [SerializeField]
    private float m_rowHeight = 1f;

    public void Reposition()
    {
        float y = 0f;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0f, y, 0f);
                y -= m_rowHeight + padding.y;
            }
        }
    }

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}
