using System.Collections;
using UnityEngine;

/// <summary>
/// A screen of the game, pushed on the MenuManager's stack of its priority. Showing activates it and
/// runs every transition under it; hiding runs them again and deactivates it once they end. A menu
/// with a selectable group takes the selection while shown.
/// </summary>
public class Menu : MonoBehaviour
{
    public delegate void OnMenuTransitionHandler(Menu a_menu, bool a_showing);

    /// <summary>
    /// Called as a show or hide starts.
    /// </summary>
    public OnMenuTransitionHandler OnTransitionStart;

    public event OnMenuTransitionHandler OnTransitionsComplete;

    [SerializeField]
    private MenuManager.StackPriority m_priority = MenuManager.StackPriority.Primary;
    [SerializeField]
    private bool m_pausesGame = false;
    // Not m_selectableGroup: subclasses such as UITwitchConfig serialize a field of that name.
    [SerializeField]
    private UISelectableGroup m_group;

    private bool m_transitioning;

    public MenuManager.StackPriority Priority
    {
        get { return m_priority; }
    }

    public bool PausesGame
    {
        get { return m_pausesGame; }
    }

    public bool IsTransitioning
    {
        get { return m_transitioning; }
    }

    public UISelectableGroup SelectableGroup
    {
        get { return m_group; }
    }

    internal void Show(bool a_show)
    {
        if (a_show)
        {
            gameObject.SetActive(true);
            foreach (ITransitionAwake part in GetComponentsInChildren<ITransitionAwake>(true))
            {
                part.Awake();
            }
        }
        if (OnTransitionStart != null)
        {
            OnTransitionStart(this, a_show);
        }

        float duration = 0f;
        foreach (Transition transition in GetComponentsInChildren<Transition>(true))
        {
            duration = Mathf.Max(duration, a_show ? transition.SetMenuShow() : transition.SetMenuHide());
        }

        if (m_group != null)
        {
            if (a_show)
            {
                UISelection.PushFocus(m_group);
            }
            else
            {
                UISelection.PopFocus(m_group);
            }
        }

        m_transitioning = true;
        StopAllCoroutines();
        StartCoroutine(EndTransitions(a_show, duration));
    }

    private IEnumerator EndTransitions(bool a_show, float a_duration)
    {
        if (a_duration > 0f)
        {
            yield return TimeUtils.WaitTimeScaleIndependant(a_duration);
        }
        m_transitioning = false;
        if (!a_show)
        {
            gameObject.SetActive(false);
        }
        if (OnTransitionsComplete != null)
        {
            OnTransitionsComplete(this, a_show);
        }
    }
}
