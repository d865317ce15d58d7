/*
 * Tests for game-state switching and the parts of the game that follow it: the menu stack, the
 * cursor, time scale, state-change triggers, and the global environment-effect switch. The
 * constructor builds a Game with a play state and a pause state as its children, and a MenuManager
 * with a play menu and a pause menu. Each test then calls SetActiveGameState and checks what the
 * old state's exit and the new state's entry did. A dev-run flag on the Game is expected to skip
 * the menu and time-scale handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Target for an EventDelegate, which reaches the private Fire method by name; Calls counts how
/// often the delegate ran.
/// </summary>
public class ActionTarget : MonoBehaviour
{
    public int Calls;

    private void Fire() { ++Calls; }
}

public class GameTests
{
    private readonly Game m_game;
    private readonly Menu m_playMenu;
    private readonly Menu m_pauseMenu;

    public GameTests()
    {
        Host.Reset();
        // Menus and states are created after the Game and MenuManager, so the states' menu fields
        // can point at live menus.
        m_game = new GameObject("Game").AddComponent<Game>();
        new GameObject("MenuManager").AddComponent<MenuManager>();
        m_playMenu = Scene.AddMenu("PlayMenu");
        m_pauseMenu = Scene.AddMenu("PauseMenu", 0f, true);
        Host.Set(AddState<GameState_Level_Play>("Level_Play"), "m_playMenu", m_playMenu);
        Host.Set(AddState<GameState_Level_Pause>("Level_Pause"), "m_pauseMenu", m_pauseMenu);
    }

    /// <summary>
    /// States are parented under the Game, and the tests later find them among its children.
    /// </summary>
    private T AddState<T>(string a_name) where T : GameState
    {
        GameObject state = new GameObject(a_name);
        state.transform.parent = m_game.transform;
        return state.AddComponent<T>();
    }

    [Fact]
    public void SetActiveGameStateExitsTheOldStateAndEntersTheNewOne()
    {
        List<GameState> entered = new List<GameState>();
        // Every entered state is recorded in order, to check that each switch raises the event
        // exactly once.
        m_game.OnGameStateEntered += entered.Add;
        // TimeScale is the value the play state is expected to put into Time.timeScale when it is
        // entered.
        m_game.TimeScale = 0.5f;

        m_game.SetActiveGameState<GameState_Level_Play>();
        Assert.True(UIInputManager.DisableCursor);
        Assert.True(MenuManager.Instance.StackContains(m_playMenu));
        Assert.Equal(0.5f, Time.timeScale);

        // Entering the pause state should release the cursor, drop the play menu from the stack,
        // and show and push the pause menu.
        m_game.SetActiveGameState<GameState_Level_Pause>();
        Assert.False(UIInputManager.DisableCursor);
        Assert.False(MenuManager.Instance.StackContains(m_playMenu));
        Assert.True(MenuManager.Instance.Paused);
        Assert.True(m_pauseMenu.gameObject.activeSelf);

        // The play state comes first and the pause state second, so one switch gives one event and
        // no duplicates.
        Assert.Equal(new GameState[] { m_game.GetComponentInChildren<GameState_Level_Play>(), m_game.ActiveGameState }, entered);
        Assert.IsType<GameState_Level_Pause>(m_game.ActiveGameState);
        Assert.False(Game.IsDevRun);
    }

    [Fact]
    public void LevelPlayRestoresTheTimeScaleOnlyWhenNoMenuPausesTheGame()
    {
        m_game.TimeScale = 0.5f;
        m_game.SetActiveGameState<GameState_Level_Pause>();
        // Forcing the time scale to 0 shows that entering play sets it again, rather than leaving
        // it as it was.
        Time.timeScale = 0f;

        m_game.SetActiveGameState<GameState_Level_Play>();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(MenuManager.Instance.StackContains(m_pauseMenu));

        Time.timeScale = 0f;
        // A dialogue-priority menu built with the same arguments as the pause menu is expected to
        // stop play from restoring the time scale.
        MenuManager.Instance.Push(Scene.AddMenu("Options", 0f, true, MenuManager.StackPriority.Dialogue));
        m_game.SetActiveGameState<GameState_Level_Play>();
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ADevRunLeavesTheMenuStackAlone()
    {
        // m_devRun is set directly, because IsDevRun only reads it.
        Host.Set(m_game, "m_devRun", true);
        Time.timeScale = 0f;

        m_game.SetActiveGameState<GameState_Level_Play>();
        m_game.SetActiveGameState<GameState_Level_Pause>();
        m_game.SetActiveGameState<GameState_Level_Play>();

        Assert.True(Game.IsDevRun);
        // In a dev run, time scale ends at 1 rather than 0 or the Game's TimeScale, and neither
        // menu is pushed, yet the cursor is still disabled.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(MenuManager.Instance.StackContains(m_playMenu));
        Assert.False(MenuManager.Instance.StackContains(m_pauseMenu));
        Assert.True(UIInputManager.DisableCursor);
    }

    [Fact]
    public void StateChangeTriggerRunsItsActionOnlyForAWatchedStateAndNoMoreOnceDestroyed()
    {
        // The live state gets a clone-style name while the watched state is a separate inactive
        // prefab, so the trigger has to match the two by name and not by reference.
        m_game.GetComponentInChildren<GameState_Level_Play>().name = "Level_Play(Clone)";
        GameObject prefab = new GameObject("Level_Play");
        prefab.SetActive(false);
        ActionTarget target = new GameObject("target").AddComponent<ActionTarget>();
        StateChangeTrigger trigger = new GameObject("trigger").AddComponent<StateChangeTrigger>();
        Host.Set(trigger, "triggerAction", new EventDelegate(target, "Fire"));
        trigger.m_watchStates = new GameState[] { prefab.AddComponent<GameState_Level_Play>() };
        // One frame lets the new trigger run its startup before any state changes.
        Host.Frame();

        m_game.SetActiveGameState<GameState_Level_Pause>();
        Assert.Equal(0, target.Calls);
        m_game.SetActiveGameState<GameState_Level_Play>();
        Assert.Equal(1, target.Calls);
        // Destroying the trigger and running a frame should unhook it, so the next entry into play
        // does not call Fire a second time.
        UnityEngine.Object.Destroy(trigger.gameObject);
        Host.Frame();
        m_game.SetActiveGameState<GameState_Level_Pause>();
        m_game.SetActiveGameState<GameState_Level_Play>();
        Assert.Equal(1, target.Calls);
    }

    [Fact]
    public void TheEnvironmentSwitchTurnsEveryLiveControllerOnAndOff()
    {
        EnvironmentEffectController first = new GameObject("rain").AddComponent<EnvironmentEffectController>();
        EnvironmentEffectController second = new GameObject("fog").AddComponent<EnvironmentEffectController>();
        // The static switch acts on every live controller at once, and a controller created while
        // it is off starts hidden.
        EnvironmentEffectController.EnableEnvironmentEffect = false;
        Assert.False(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        EnvironmentEffectController late = new GameObject("snow").AddComponent<EnvironmentEffectController>();
        Assert.False(late.gameObject.activeSelf);

        EnvironmentEffectController.EnableEnvironmentEffect = true;
        Assert.True(first.gameObject.activeSelf);
        Assert.True(second.gameObject.activeSelf);
        Assert.True(late.gameObject.activeSelf);
    }
}
