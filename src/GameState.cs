using UnityEngine;

/// <summary>
/// One state of the game, held by Game, which enters and exits it.
/// </summary>
public abstract class GameState : MonoBehaviour
{
    protected virtual void OnEnter()
    {
    }

    protected virtual void OnExit()
    {
    }

    internal void Enter()
    {
        OnEnter();
    }

    internal void Exit()
    {
        OnExit();
    }
}
