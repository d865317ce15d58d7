using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The one end-run menu shown at a time: the first state that asks shows its menu, and is the
/// current owner until the menu is cleared.
/// </summary>
[Serializable]
public class EndRunMenuManager
{
    private EndRunMenu m_menu;

    /// <summary>
    /// The state whose end-run menu is showing, or null.
    /// </summary>
    public IEndRunGameState Current { get; private set; }

    /// <summary>
    /// Shows the state's end-run menu, unless another is showing or it has none, and waits until
    /// it is shown.
    /// </summary>
    public IEnumerator PushEndMenu(IEndRunGameState a_state)
    {
        EndRunMenu menu = a_state.GetEndRunMenu();
        if (Current != null || menu == null)
        {
            yield break;
        }
        Current = a_state;
        m_menu = menu;
        while (!MenuManager.Instance.Push(menu))
        {
            yield return null;
        }
        while (menu.IsTransitioning)
        {
            yield return null;
        }
    }

    public void Clear()
    {
        if (m_menu != null)
        {
            MenuManager.Instance.Remove(m_menu);
        }
        m_menu = null;
        Current = null;
    }
}
