/*
 * Pushes the pause menu on entering the paused level state and pops the primary menu stack on
 * exit; both steps are skipped in dev runs.
 */
using UnityEngine;

public class GameState_Level_Pause : GameState
{
    [SerializeField]
    private Menu m_pauseMenu = null;

    //-------------------------------------------------------------------------
    protected override void OnEnter()
    {
        if (!Game.IsDevRun)
        {
            MenuManager.Instance.Push(m_pauseMenu);
        }
    }

    //-------------------------------------------------------------------------
    protected override void OnExit()
    {
        if (!Game.IsDevRun)
        {
            MenuManager.Instance.Pop(MenuManager.StackPriority.Primary);
        }
    }
}
