/*
 * Settings screen that lists bindings in several grids. Start initialises each grid with the
 * previous grid's selectable group above it, so navigation chains down from the first grid.
 * Showing the screen pauses play, takes UI selection and refreshes the grids; hiding it resumes
 * play if paused. OnBack returns to the pause menu only when no bind element is flagged invalid,
 * and shows a dialogue otherwise.
 */
using InControl;
using UnityEngine;

/// <summary>
/// The menu screen that shows all the input bindings for the controller.
/// </summary>
public class ControlsScreen : SettingsScreen 
{
    [SerializeField]
    private ControlsBindingsGrid[] m_bindingsGrids;

    [SerializeField]
    private PauseMenuButton m_defaultsItem;

    [SerializeField]
    private UIPanel m_panel;

    [SerializeField]
    private ControllerScreen m_controllerScreen;

    [SerializeField]
    private Dialogue m_invalidDialoguePrefab;

    protected override void Awake()
    {
        base.Awake();

        m_defaultsItem.OverrideOnClick = (PauseMenuButton s) =>
        {
            OnDefaults();
        };
    }

    void Start()
    {   
        for (int i = 0; i < m_bindingsGrids.Length; i++)
        {
            // Example: grid 0 gets null, grid 1 gets grid 0's group and grid 2 gets grid 1's
            // group.
            m_bindingsGrids[i].Init(i <= 0 ? null : m_bindingsGrids[i - 1].SelectableGroup);
        }

        m_controllerScreen.Refresh();
    }

    public override void OnTransitionStart(Menu a_menu, bool a_showing)
    {
        base.OnTransitionStart(a_menu, a_showing);

        if (a_showing)
        {
            if (Game.Instance.ActiveGameState is GameState_Level_Play)
            {
                Game.Instance.SetActiveGameState<GameState_Level_Pause>();
            }

            UISelection.UnlockGroup(SelectableGroup);
            UISelection.TrySetGroup(SelectableGroup, false);

            RefreshGrids();
        }
        else
        {
            if (Game.Instance.ActiveGameState is GameState_Level_Pause)
            {
                Game.Instance.SetActiveGameState<GameState_Level_Play>();
            }
        }
    }

    public void OnBack()
    {
        // Any invalid element in any grid keeps the screen open and shows the dialogue.
        bool valid = true;

        for (int i = 0; i < m_bindingsGrids.Length; i++)
        {
            ControlsBindingsGrid bindingGrid = m_bindingsGrids[i];

            for (int j = 0; j < bindingGrid.BindElements.Count; j++)
            {
                ControlBindElement bindElem = bindingGrid.BindElements[j];
                if (bindElem.Invalid)
                {
                    valid = false;
                    break;
                }
            }
        }

        MenuManager menuManager = MenuManager.Instance;

        if (valid)
        {
            menuManager.PauseMenuManager.SetState(PauseMenuManager.State.StateName.Pause);
        }
        else
        {
            Dialogue.Show(m_invalidDialoguePrefab);
        }
    }

    private void OnDefaults()
    {
        RefreshGrids();
    }

    private void RefreshGrids()
    {
        for (int i = 0; i < m_bindingsGrids.Length; i++)
        {
            m_bindingsGrids[i].Refresh();
        }
    }
}
