using UnityEngine;

/// <summary>
/// A label that names one of the interface's buttons.
/// </summary>
public class InputControlsButton : MonoBehaviour
{
    [SerializeField]
    private InputButton m_button;

    [SerializeField]
    private UILabel m_label;

    public InputButton Button
    {
        get { return m_button; }
    }

    public void UpdateDisplay()
    {
        m_label.text = m_button.ToString();
    }
}
