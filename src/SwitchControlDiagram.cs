/*
 * A controller diagram with three alternative layouts that shows only the default layout and
 * gathers elements from it alone, so elements in the other two layouts are never refreshed. Its
 * controller refresh logs the element count and then runs the base refresh.
 */
using InControl;
using UnityEngine;

public class SwitchControlDiagram : ControlDiagram
{
    [SerializeField]
    private GameObject m_defaultLayout;

    [SerializeField]
    private GameObject m_joyconLayout;

    [SerializeField]
    private GameObject m_proLayout;

    private GameObject m_currentLayout;

    protected override void PopulateControlElements()
    {
        m_joyconLayout.SetActive(false);
        m_proLayout.SetActive(false);

        m_defaultLayout.SetActive(true);
        m_currentLayout = m_defaultLayout;

        m_controlElements = m_defaultLayout.GetComponentsInChildren<ControlDiagramElement>(true);
    }

    protected override void RefreshController()
    {
        Debug.Log(m_controlElements.Length + " control elements");

        base.RefreshController();
    }
}
