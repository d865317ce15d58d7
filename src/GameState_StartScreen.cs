/*
 * Start-screen state that hides the 3D UI models, the UI camera and the caravan environment, then
 * waits on the idle menu until the start screen controller stops waiting. It then pushes the out
 * menu, restores the hidden parts once transitions finish, and hands over to the profile state.
 */
using System.Collections;
using UnityEngine;

public class GameState_StartScreen : GameState
{
  [SerializeField]
  private Menu m_idleMenu;
  [SerializeField]
  private Menu m_readyMenu;
  [SerializeField]
  private Menu m_outMenu;
  [SerializeField]
  private UISelectableGroup m_selectableGroup;
  [SerializeField]
  private AnimatedProp m_startSequence;
  [SerializeField]
  private Transition[] m_blackBarTransitions;

  protected override void OnEnter()
  {
    StartCoroutine( StartUp() );
  }


  protected override void OnExit()
  {
  }


  private IEnumerator StartUp()
  {
    UIManager.Instance.TriggerEffect( "start_screen_start" );

    if ( UIModels.Instance != null )
    {
      UIModels.Instance.Hide();
    }

    // Disabled here and enabled again in Continue just before the state changes.
    UI3D.Instance.UICamera.cachedCamera.enabled = false;

    if ( Fentera.EnvironmentalStates.CaravanEnvironmentStateManager.Instance != null )
    {
      Fentera.EnvironmentalStates.CaravanEnvironmentStateManager.Instance.gameObject.SetActive( false );
    }

    yield return StartCoroutine( Continue() );
  }

  private IEnumerator Continue()
  {
    bool skip = false;
    if ( !skip )
    {
      // Idle
      while ( !MenuManager.Instance.Push( m_idleMenu ) )
      {
        // Push returns false while it cannot take the menu, so this retries every frame.
        yield return null;
      }

      while ( StartScreenController.Instance.IsWaiting() )
      {
        yield return null;
      }
    }
    else
    {
      UIManager.Instance.TriggerEffect( "start_screen_sequence_start" );
      ProfileManager.Instance.UnloadProfile();
    }

    //
    // Sequence
    while ( !MenuManager.Instance.Push( m_outMenu ) )
    {
      yield return null;
    }

    // Waits for the out-menu transition to finish before the camera and models are restored, so
    // they reappear after it.
    while ( MenuManager.Instance.IsTransitioning )
    {
      yield return null;
    }

    //
    // Restore the staleness on future MenuManager spinner pushes.
    //
    MenuManager.Instance.LoadSpinner.SetAutoShow();

    UIManager.Instance.TriggerEffect( "start_screen_end" );

    if ( UIModels.Instance != null )
    {
      UIModels.Instance.Show();
    }

    UI3D.Instance.UICamera.cachedCamera.enabled = true;
    yield return null;

    Game.Instance.SetActiveGameState<GameState_Profile>();
  }
}
