/*
 * Shows messages from the TwitchManager in a label with a transition. It subscribes to the
 * manager's show and hide message events while enabled, if a manager exists. It unsubscribes on
 * disable.
 */
using UnityEngine;

public class UITwitchMessage : MonoBehaviour
{
    [SerializeField] private Transition m_transition;
    [SerializeField] private UILabel m_label;

    private void OnEnable()
    {
        // The menu transition runs even without a manager, so the panel itself still appears.
        m_transition.SetMenuShow();

        TwitchManager manager = TwitchManager.Instance;
        if (manager)
        {
            manager.OnShowMessage += OnShowMessage;
            manager.OnHideMessage += OnHideMessage;
        }
    }

    private void OnDisable()
    {
        m_transition.SetMenuHide();

        TwitchManager manager = TwitchManager.Instance;
        if (manager)
        {
            manager.OnShowMessage -= OnShowMessage;
            manager.OnHideMessage -= OnHideMessage;
        }
    }

    private void OnShowMessage(TwitchManager.Message a_message)
    {
        m_label.text = a_message.Text;
        // The text is set before the panel shows, so it never shows the previous message.
        m_transition.SetAutoShow();
    }

    private void OnHideMessage(TwitchManager.Message a_message)
    {
        m_transition.SetAutoHide();
    }
}
