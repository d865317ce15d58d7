/*
 * Flips the UIManager's subtitle setting from a selectable button and shows the matching on or off
 * string. Awake routes both the select action and left or right navigation to the same toggle.
 * Start shows the current setting. Each toggle flips the setting and then relabels.
 */
using UnityEngine;

[RequireComponent(typeof(UISelectable))]
public class SubtitleToggle : MonoBehaviour
{
    [SerializeField]
    private UILabel m_label;
    [SerializeField]
    private StringLink m_onString;
    [SerializeField]
    private StringLink m_offString;

    private void Awake()
    {
        UISelectable selectable = GetComponent<UISelectable>();
        selectable.OnNavigateEvent += Navigate;
        selectable.SelectAction = (UISelectable s) => { OnClickAction(); };
    }

    private void Start()
    {
        SetLabel(UIManager.Instance.ShowSubs);
    }

    private void OnClickAction()
    {
        var uiMngr = UIManager.Instance;

        uiMngr.ShowSubs = !uiMngr.ShowSubs;

        SetLabel(uiMngr.ShowSubs);
    }

    private void SetLabel(bool a_showSubs)
    {
        var stringLink = (a_showSubs) ? m_onString : m_offString;

        UIUtils.SetLabelText(m_label, stringLink, UIManager.StringLibrary);
    }

    /// <summary>
    /// Only Left and Right flip the setting; every other button does nothing here.
    /// </summary>
    private void Navigate(InputButton a_inputButton)
    {
        switch (a_inputButton)
        {
            case InputButton.Left:
            case InputButton.Right:
                OnClickAction();
                break;
        }
    }
}
