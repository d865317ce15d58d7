/*
 * Runs a serialized action when the game enters a state whose object name, with any "(Clone)"
 * removed, matches one of the watched states. It subscribes to state changes in Start and
 * unsubscribes on destroy.
 */
using UnityEngine;

public class StateChangeTrigger : MonoBehaviour
{
  [SerializeField]
  private EventDelegate triggerAction = null;

  [SerializeField]
  public GameState[ ] m_watchStates = null;

  // Use this for initialization
  void Start( )
  {
    Game.Instance.OnGameStateEntered += OnGameStateEntered;
  }

  void OnDestroy( )
  {
    if ( Game.Instance != null )
    {
      Game.Instance.OnGameStateEntered -= OnGameStateEntered;
    }
  }

  public void OnGameStateEntered( GameState a_gameState )
  {
    string gameStateName = a_gameState.name.Replace( "(Clone)", string.Empty );
    foreach ( GameState state in m_watchStates )
    {
      if ( state.name.Equals( gameStateName ) )
      {
        triggerAction.Execute();
        break;
      }
    }
  }
}
