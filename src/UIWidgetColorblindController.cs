/*
 * Sets the sibling UIWidget's color from the colorblind mapping each time the object is enabled.
 */
using UnityEngine;

public class UIWidgetColorblindController : MonoBehaviour
{
    [SerializeField]
    private ColorblindMapping m_colorMapping;

    private void OnEnable()
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = m_colorMapping.GetCurrentColor();
        }
    }
}
