using UnityEngine;

/// <summary>
/// A column of the credits: its entries, the widgets under it, laid out one spacing apart from the
/// top. A list for the good ending shows only once the player has reached it. Entries outside the
/// clipping panel's region are not drawn.
/// </summary>
public class CreditsList : MonoBehaviour
{
    [SerializeField]
    private float m_spacing = 50f;

    [SerializeField]
    private bool m_goodEndingOnly;

    public void Init(int a_goodEnding)
    {
        gameObject.SetActive(!m_goodEndingOnly || a_goodEnding > 0);
        RefreshAnchors();
    }

    public void RefreshAnchors()
    {
        UIWidget[] entries = GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i].transform.localPosition = new Vector3(0f, -m_spacing * i, 0f);
        }
    }

    public void UpdateVisibility(UIPanel a_panel)
    {
        Vector4 region = a_panel.baseClipRegion;
        float centre = region.y + a_panel.clipOffset.y;
        foreach (UIWidget entry in GetComponentsInChildren<UIWidget>(true))
        {
            float y = a_panel.transform.InverseTransformPoint(entry.transform.position).y;
            entry.enabled = Mathf.Abs(y - centre) <= region.w / 2f;
        }
    }
}
