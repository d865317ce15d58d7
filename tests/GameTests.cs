using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public abstract class LoggedState : GameState
{
    public static List<string> Log = new List<string>();

    protected override void OnEnter() { Log.Add(name + " entered"); }
    protected override void OnExit() { Log.Add(name + " exited"); }
}

public class MapState : LoggedState
{
}

public class ShopState : LoggedState
{
}

public class ActionTarget : MonoBehaviour
{
    public int Calls;

    private void Fire() { ++Calls; }
}

public class GameTests
{
    private readonly Game m_game;

    public GameTests()
    {
        Host.Reset();
        LoggedState.Log.Clear();
        m_game = new GameObject("Game").AddComponent<Game>();
    }

    private T AddState<T>(string a_name) where T : GameState
    {
        GameObject state = new GameObject(a_name);
        state.transform.parent = m_game.transform;
        return state.AddComponent<T>();
    }

    [Fact]
    public void SetActiveGameStateExitsTheOldStateAndEntersTheNewOne()
    {
        AddState<ShopState>("Shop");
        MapState map = AddState<MapState>("Map");
        List<GameState> entered = new List<GameState>();
        m_game.OnGameStateEntered += entered.Add;

        m_game.SetActiveGameState<MapState>();
        m_game.SetActiveGameState<ShopState>();

        Assert.Equal(new[] { "Map entered", "Map exited", "Shop entered" }, LoggedState.Log);
        Assert.Equal(new GameState[] { map, m_game.ActiveGameState }, entered);
        Assert.IsType<ShopState>(m_game.ActiveGameState);
        Assert.False(Game.IsDevRun);
    }

    [Fact]
    public void StateChangeTriggerRunsItsActionOnlyForAWatchedState()
    {
        AddState<MapState>("Map(Clone)");
        AddState<ShopState>("Shop(Clone)");
        GameObject prefab = new GameObject("Map");
        prefab.SetActive(false);
        ActionTarget target = new GameObject("target").AddComponent<ActionTarget>();
        StateChangeTrigger trigger = new GameObject("trigger").AddComponent<StateChangeTrigger>();
        Host.Set(trigger, "triggerAction", new EventDelegate(target, "Fire"));
        trigger.m_watchStates = new GameState[] { prefab.AddComponent<MapState>() };
        Host.Frame();

        m_game.SetActiveGameState<ShopState>();
        Assert.Equal(0, target.Calls);
        m_game.SetActiveGameState<MapState>();
        Assert.Equal(1, target.Calls);
    }

    [Fact]
    public void TheEnvironmentSwitchTurnsEveryLiveControllerOnAndOff()
    {
        EnvironmentEffectController first = new GameObject("rain").AddComponent<EnvironmentEffectController>();
        EnvironmentEffectController second = new GameObject("fog").AddComponent<EnvironmentEffectController>();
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
