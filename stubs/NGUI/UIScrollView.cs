// Stand-in for NGUI's UIScrollView and the scroll bar it may have: moving the view moves its panel
// and the panel's clip offset the opposite way, so the content slides under the clip region.
// bounds spans the widgets under the view. Nothing presses the scroll bar, as no pointer is attached.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>
    /// From the lowest widget under the view to the highest, in the view's space.
    /// </summary>
    public Bounds bounds
    {
        get
        {
            float top = float.MinValue;
            float bottom = float.MaxValue;
            foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
            {
                float y = transform.InverseTransformPoint(widget.transform.position).y;
                top = Mathf.Max(top, y);
                bottom = Mathf.Min(bottom, y);
            }
            return new Bounds { size = new Vector3(0f, top < bottom ? 0f : top - bottom, 0f) };
        }
    }

    public void MoveRelative(Vector3 a_relative)
    {
        transform.localPosition = transform.localPosition + a_relative;
        panel.clipOffset = new Vector2(panel.clipOffset.x - a_relative.x, panel.clipOffset.y - a_relative.y);
    }

    /// <summary>
    /// Moves the view back to where its clip offset is zero, as it was placed.
    /// </summary>
    public void ResetPosition()
    {
        Vector2 offset = panel.clipOffset;
        MoveRelative(new Vector3(offset.x, offset.y, 0f));
    }
}

public class UIScrollBar : MonoBehaviour
{
    public Action onPressed;
}
