using System;
using UnityEngine;

/// <summary>
/// The scene singleton that holds the game states, on its own object or its children, and moves
/// between them.
/// </summary>
public class Game : MonoBehaviour
{
    private static Game m_instance;
    public static Game Instance { get { return m_instance; } }

    public event Action<GameState> OnGameStateEntered;

    /// <summary>
    /// Set in a scene that is run on its own rather than through the game's states.
    /// </summary>
    [SerializeField]
    private bool m_devRun = false;

    private GameState m_activeGameState;
    private float m_timeScale = 1f;

    /// <summary>
    /// Unscaled seconds since the start.
    /// </summary>
    public static float RealTime
    {
        get { return Time.realtimeSinceStartup; }
    }

    public static bool IsDevRun
    {
        get { return m_instance != null && m_instance.m_devRun; }
    }

    public GameState ActiveGameState
    {
        get { return m_activeGameState; }
    }

    public float TimeScale
    {
        get { return m_timeScale; }
        set { m_timeScale = value; }
    }

    public void SetActiveGameState<T>() where T : GameState
    {
        if (m_activeGameState != null)
        {
            m_activeGameState.Exit();
        }
        m_activeGameState = GetComponentInChildren<T>(true);
        Debug.Log("Game: entering " + m_activeGameState.name);
        m_activeGameState.Enter();
        if (OnGameStateEntered != null)
        {
            OnGameStateEntered(m_activeGameState);
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
