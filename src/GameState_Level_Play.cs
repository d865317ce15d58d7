/*
 * Handles the level-play state. On entry it disables the cursor, pushes the play menu outside dev
 * runs, and restores the game's time scale unless the menu manager reports a pause. On exit it
 * re-enables the cursor and pops the primary menu.
 */
using UnityEngine;

public class GameState_Level_Play : GameState
{
    [SerializeField]
    private Menu m_playMenu = null;

    //-------------------------------------------------------------------------
    public Menu PlayMenu
    {
        get { return m_playMenu; }
    }

    //-------------------------------------------------------------------------
    private void Start()
    {
    }

    //-------------------------------------------------------------------------
    private void OnDestroy()
    {
    }

    //-------------------------------------------------------------------------
    protected override void OnEnter()
    {
        UIInputManager.DisableCursor = true;

        if (!Game.IsDevRun)
        {
            MenuManager.Instance.Push(m_playMenu);
        }

        // The time scale is applied only when there is no menu manager or it is not paused, so
        // entering play while paused leaves Time.timeScale unchanged.
        if (MenuManager.Instance == null || MenuManager.Instance.Paused == false)
        {
            Time.timeScale = Game.Instance.TimeScale;
        }
    }

    //-------------------------------------------------------------------------
    protected override void OnExit()
    {
        UIInputManager.DisableCursor = false;

        if (!Game.IsDevRun)
        {
            MenuManager.Instance.Pop(MenuManager.StackPriority.Primary);
        }
    }
}
