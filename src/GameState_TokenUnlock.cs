/*
 * State that switches to the map camera and pushes its menu once blends and transitions settle,
 * and may deal the current challenge card. It then runs pending shard activations followed by
 * token activations, and moves on to the challenge map. SHOW_CHALLENGE_CARD gates every card step
 * and is reset to false at the end of each run.
 */
using System.Collections;
using UnityEngine;

public class GameState_TokenUnlock : GameState
{
  public static bool SHOW_CHALLENGE_CARD = false;

  [SerializeField]
  private Menu m_menu;

  [SerializeField]
  private MusicSet m_challengeRewardMusic;

  protected override void OnEnter()
  {
    StartCoroutine( Startup() );
  }

  protected override void OnExit()
  {
    MenuManager.Instance.PopAll( MenuManager.StackPriority.Primary );
  }

  private IEnumerator Startup()
  {
    UISelection.BlockSelectionByCategory( SelectionCategory.Main );
    Challenge challenge = Challenge.Instance;
    MenuManager menuManager = MenuManager.Instance;
    TokenManager tokenManager = TokenManager.Instance;
    ShardManager shardManager = ShardManager.Instance;

    CardCamera.Instance.Add( CardCamera.Instance.MapCamera );

    while ( CardCamera.Instance.IsActiveCameraBlending )
    {
      yield return null;
    }

    while ( menuManager.IsTransitioning )
    {
      yield return null;
    }

    while ( !menuManager.Push( m_menu ) )
    {
      yield return null;
    }

    while ( menuManager.IsTransitioning )
    {
      yield return null;
    }

    if ( SHOW_CHALLENGE_CARD && challenge != null && challenge.Card != null )
    {
      CardContainer targetContainer = TokenManager.Instance.GetContainerForCard( challenge.Card, false );
      Card.Deal( new Card.DealData { Card = challenge.Card, ToContainer = targetContainer } );
      while ( targetContainer.IsTransitioning() )
      {
        yield return null;
      }
    }

    // Shards are activated before tokens, and each coroutine finishes before the next one starts.
    yield return StartCoroutine( shardManager.ActivatePending( PlayerDeathType.None ) );
    yield return StartCoroutine( tokenManager.ActivatePending( PlayerDeathType.None ) );

    Debug.Log( "[TOKENUNLOCK] Return Token" );

    // The lose-bet animation needs both unclaimed challenge tokens and a dealt card, and it
    // finishes before OnChallengeComplete runs.
    if ( tokenManager.HasUnclaimedChallengeTokens && SHOW_CHALLENGE_CARD && challenge != null && challenge.Card != null )
    {
      yield return StartCoroutine( tokenManager.PlayLoseBetAnimation( challenge.Card ) );
    }
    tokenManager.OnChallengeComplete();

    if ( SHOW_CHALLENGE_CARD && challenge != null && challenge.Card != null )
    {
      challenge.Card.Back();
    }
    // Reset so the card is shown only for the run that found the flag set.
    SHOW_CHALLENGE_CARD = false;

    Game.Instance.SetActiveGameState<GameState_ChallengeMap>();
  }
}
