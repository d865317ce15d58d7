using UnityEngine;

/// <summary>
/// One part of a menu that shows and hides over time. Its menu shows and hides it with the menu; an
/// automatic transition is shown and hidden only by its own code, and its menu's show and hide are
/// only announced to it. Each call returns how long, in seconds of game time, the change takes.
/// </summary>
public class Transition : MonoBehaviour
{
    public delegate void TransitionDelegate(Transition a_transition);

    public event TransitionDelegate OnMenuShow;
    public event TransitionDelegate OnMenuHide;

    [SerializeField]
    private float m_showDuration = 0f;
    [SerializeField]
    private float m_hideDuration = 0f;
    [SerializeField]
    private bool m_auto = false;

    private bool m_shown;

    public bool IsShown
    {
        get { return m_shown; }
    }

    public float SetMenuShow()
    {
        float duration = m_auto ? 0f : SetAutoShow();
        if (OnMenuShow != null)
        {
            OnMenuShow(this);
        }
        return duration;
    }

    public float SetMenuHide()
    {
        float duration = m_auto ? 0f : SetAutoHide();
        if (OnMenuHide != null)
        {
            OnMenuHide(this);
        }
        return duration;
    }

    public float SetAutoShow()
    {
        m_shown = true;
        return m_showDuration;
    }

    /// <summary>
    /// An immediate hide takes no time.
    /// </summary>
    public float SetAutoHide(bool a_immediate = false)
    {
        m_shown = false;
        return a_immediate ? 0f : m_hideDuration;
    }
}
