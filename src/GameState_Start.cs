/*
 * Boot-time game state that waits for platform IO and loads equipment and player data from the
 * active profile. It then picks the next state: the map when save data exists, the challenge map
 * when a challenge is live, and otherwise the intro on a first run, token unlock when activations
 * are pending, or attract. OnExit pops the primary menu stack, except when the next state is the
 * intro.
 */
using Fentera.Data;
using Fentera.Platform;
using System;
using System.Collections;
using UnityEngine;

// Note that this gamestate happens on boot only, and then goes to attract or map 
public class GameState_Start : GameState
{
  private bool m_isIntro = false;

  protected override void OnEnter()
  {
    StartCoroutine( Startup() );
  }

  protected override void OnExit()
  {
    if ( !m_isIntro )
    {
      MenuManager.Instance.PopAll( MenuManager.StackPriority.Primary );
    }
  }


  private IEnumerator Startup()
  {
    // Make sure platform finishes signing user in, as we may have fired up a cached profile
    // and bumped here already
    var platform = PlatformLocator.GetCurrentPlatform();
    while ( platform.PerformingAsyncIO )
    {
      yield return null;
    }

    var profileManager = ProfileManager.Instance;
    bool reset = profileManager.CheckForUpdate();

    // A failure while loading equipment data is logged, and startup carries on.
    try
    {
      EquipmentStats.Instance.LoadGlobalData( profileManager.Profile.EquipmentData );
    }
    catch ( Exception )
    {
      Debug.LogError( "Error loading Equipment Stats from Global Data" );
    }

    //
    // find the card data
    //
    SaveData saveData = profileManager.Profile.SaveData;

    // The inventory is cleared before Init, so the player starts empty before any saved progress
    // is loaded below.
    Player.Instance.ClearInventory();
    Player.Instance.Init();

    // set last caravan state
    if ( Fentera.EnvironmentalStates.CaravanEnvironmentStateManager.Instance != null )
    {
      Fentera.EnvironmentalStates.CaravanEnvironmentStateManager.SetPendingState( (Fentera.EnvironmentalStates.EnvironmentStateCaravanType)profileManager.Profile.CaravanEnvironmentState );
      Fentera.EnvironmentalStates.CaravanEnvironmentStateManager.Instance.Show();
    }

    Analytics.Reset();

    yield return null;

    GameState_Map.FirstChallengeRun = false;

    AddonManager addonManager = AddonManager.Instance;
    if ( saveData != null )
    {
      profileManager.LoadProgress( saveData );
      addonManager.ApplyNewAddons();

      Analytics.PostChallengeContinue();

      yield return null;

      Game.Instance.SetActiveGameState<GameState_Map>();

    }
    else if ( Challenge.Instance != null )
    {
      addonManager.ApplyNewAddons();

      Game.Instance.SetActiveGameState<GameState_ChallengeMap>();
    }
    else
    {
      addonManager.ApplyNewAddons();

      if ( IsFirstRun( ProfileManager.Instance.Profile ) )
      {
        // Recorded so that OnExit leaves the primary menu stack in place for the intro.
        m_isIntro = true;
        Game.Instance.SetActiveGameState<GameState_Intro>();
      }
      else if ( TokenManager.Instance.AnyPendingActivations )
      {
        Game.Instance.SetActiveGameState<GameState_TokenUnlock>();
      }
      else
      {
        Game.Instance.SetActiveGameState<GameState_Attract>();
      }
    }
  }

  /// <summary>
  /// A profile counts as a first run only when it has no challenge data and a first campaign
  /// challenge card exists. If that card is missing, the case is logged and the method returns
  /// false.
  /// </summary>
  public static bool IsFirstRun( ProfileData a_saveData )
  {
    if ( a_saveData.ChallengeData.Count == 0 )
    {
      ChallengeCard challengeCard = ChallengeManager.Instance.FirstCampaignChallengeCard;
      if ( challengeCard == null )
      {
        Debug.LogError( "either ChallengeManager has no challenge tiers or the first challenge tier has no challenges in it." );
        return false;
      }

      return true;
    }

    return false;
  }
}
