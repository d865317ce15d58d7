/*
 * Keeps a subtitle menu in step with the shared subtitle from UI2D. It hooks into its Transition's
 * menu show and hide. While the menu is shown, it follows the subtitle's show, hide and text
 * events. When the menu hides, it unhooks and forces the subtitle panel hidden.
 */
using UnityEngine;

public class UISubtitle : MonoBehaviour, ITransitionAwake
{
    [SerializeField] private Transition m_transition;
    [SerializeField] private UILabel m_label;

    private bool m_awake;

    /// <summary>
    /// Public for ITransitionAwake. The m_awake flag lets it run more than once without adding the
    /// transition handlers again.
    /// </summary>
    public void Awake()
    {
        if (!m_awake)
        {
            m_transition.OnMenuShow += OnMenuShow;
            m_transition.OnMenuHide += OnMenuHide;
            m_awake = true;
        }
    }

    private void OnMenuShow(Transition a_transition)
    {
        Subtitle subtitle = UI2D.Instance.Subtitle;
        subtitle.OnShow += OnSubtitleShow;
        subtitle.OnHide += OnSubtitleHide;
        subtitle.OnUpdateText += OnUpdateText;

        // A subtitle already playing when the menu opens fires no show event, so it is shown here
        // by hand.
        if (subtitle.SubtitleInProgress)
            OnSubtitleShow();
    }

    private void OnMenuHide(Transition a_transition)
    {
        Subtitle subtitle = UI2D.Instance.Subtitle;
        subtitle.OnShow -= OnSubtitleShow;
        subtitle.OnHide -= OnSubtitleHide;
        subtitle.OnUpdateText -= OnUpdateText;

        // Hides the panel even if the subtitle is still running, because events no longer reach
        // this menu.
        OnSubtitleHide();
    }

    private void OnSubtitleShow()
    {
        m_transition.SetAutoShow();
        UI2D.Instance.Subtitle.UpdateText();
    }

    private void OnSubtitleHide()
    {
        m_transition.SetAutoHide();
    }

    private void OnUpdateText(string a_text)
    {
        m_label.text = a_text;
    }
}
