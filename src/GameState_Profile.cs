using Fentera;
using Fentera.Data;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameState_Profile : GameState
{
  [SerializeField]
  Dialogue m_profileUpdateDialoguePrefab;

  [SerializeField]
  private CustomisationHelper m_customisationHelper;

  protected override void OnEnter()
  {
    StartCoroutine( Startup( ) );
  }


  protected override void OnExit()
  {
  }

  /// <summary>
  /// Boot steps after the start screen, in order: save slot, mod warning, mod assets, challenge
  /// sets, shards, save update, card table scene, then GameState_Start. Mod assets must load after
  /// the slot is chosen and before its save data is read.
  /// </summary>
  private IEnumerator Startup()
  {
    var profileManager = ProfileManager.Instance;
    int numUsedSlots = ProfileUtils.GetUsedSlotCount( profileManager.ProfileCollection );
    Debug.LogFormat( "{0} filled slots", numUsedSlots );

    //
    // Select a save slot if necessary.
    if ( ProfileManager.Instance.Profile == null )
    {
      UISaveSlotSelector.Instance.Init();
      yield return StartCoroutine( UISaveSlotSelector.Instance.ChooseSlot() );
      // From here on Profile is set from the chosen slot, so the later Profile accesses rely on
      // this call.
      profileManager.SetPlayerProfile( profileManager.SaveSlot );
    }

    // If this save slot has mods enabled, we need to turn off achievements and show a popup warning the player before
    // we allow them to proceed.
    if ( profileManager.SaveSlotData.UsesMods )
    {
      AchievementManager achievements = AchievementManager.Instance;
      if ( achievements != null )
      {
        achievements.DisableAchievements();
      }

      MenuManager menuManager = MenuManager.Instance;
      Menu modConfigMenu = menuManager.ModConfigMenu;
      // Push returns false while the menu manager cannot take the menu, so it is retried every
      // frame.
      while ( !menuManager.Push( modConfigMenu ) )
      {
        yield return null;
      }

      // The player has closed the mod warning once the menu is no longer on the stack.
      while ( menuManager.StackContains( modConfigMenu ) )
      {
        yield return null;
      }
    }

    // Load mod assets after choosing the save slot, but before loading the save data for that slot.
    yield return StartCoroutine( AssetManager.Instance.LoadModAssets() );

    //Go through all challenges to assign what card tier they'll appear in
    ChallengeManager.Instance.PopulateChallengeSets();

    SaveData saveData = profileManager.Profile.SaveData;
    ShardManager.Instance.LoadShards( saveData );

    //
    // Handle breaking changes in the save data.
    if ( profileManager.CheckForUpdate() )
    {
      Dialogue dialogue = Dialogue.Show( m_profileUpdateDialoguePrefab );
      while ( Dialogue.IsOpen( dialogue ) )
      {
        yield return null;
      }
    }

    if ( ProfileManager.Instance.Profile.SaveData != null )
    {
      // Check challengedata for special scenes like camp and ransom

      Debug.Log( "[GameState_Profile] Existing Save Data" );
      // The `as` cast yields null for a card that is not a ChallengeCard, and then no challenge
      // scene is assigned.
      ChallengeCard challengeCard = CardManager.Instance.GetCardById( ProfileManager.Instance.Profile.SaveData.ChallengeCardData.Id ) as ChallengeCard;
      if ( challengeCard != null )
      {
        Debug.Log( "[GameState_Profile] Challenge Card" );
        if ( CardTableLoader.Instance.SceneChangeRequired( challengeCard.ChallengePrefab.ChallengeSetup.CardTableScene ) )
        {
        }

        Debug.Log( "[GameState_Profile] Assigning Scene" );
        CardTableLoader.Instance.AssignChallengeScene( challengeCard.ChallengePrefab );
      }
    }

    // Pre load card table scene
    if ( SceneManager.GetSceneByName( CardTableLoader.Instance.CardTableScene.SceneName ).isLoaded == false )
    {
      Debug.Log( "[GameState_Profile] Start Preloading Card Table: " + CardTableLoader.Instance.CardTableScene.SceneName );
      // This starts the card table load early, so the load below is skipped if it has already
      // finished.
      AssetBundleManager.Instance.LoadLevelAsync( CardTableLoader.Instance.CardTableScene.SceneReference, true, false );
    }

    yield return null;

    Debug.Log( "Loading from slot " + profileManager.SaveSlot );

    yield return null;

    // bring cardtable forward if needed
    {
      Scene cardScene = SceneManager.GetSceneByName( CardTableLoader.Instance.CardTableScene.SceneName );
      // Covers both a scene that was never loaded and one that is still loading.
      if ( !cardScene.IsValid() || !cardScene.isLoaded )
      {
        Debug.Log( "[GameState_Profile] Load Card Table: " + CardTableLoader.Instance.CardTableScene.SceneName );
        AssetBundleLoadOperation cardTableLoad = AssetBundleManager.Instance.LoadLevelAsync( CardTableLoader.Instance.CardTableScene.SceneReference, true, true );
        ( (AssetBundleLoadLevelOperation)cardTableLoad ).AllowSceneActivation = true;

        Debug.Log( "[GameState_Profile] Wait for card scene load" );
        AssetBundleManager.Instance.LogInProgressOperations();
        //
        // Wait until both levels are loaded
        while ( cardTableLoad.MoveNext() )
        {
          yield return cardTableLoad.Current;
        }

        Debug.Log( "[GameState_Profile] Card scene load complete" );
      }

      Debug.Log( "[GameState_Profile] Card scene loaded" );

      yield return null;

      // unload start screen
      AsyncOperation unloadStart = SceneManager.UnloadSceneAsync( "start_scene" );
      while ( !unloadStart.isDone )
      {
        yield return null;
      }
    }

    yield return null;

    yield return StartCoroutine( CardManager.Instance.PreloadCampfireArt() );

    yield return StartCoroutine( CardManager.Instance.Templates.PreloadCardTemplates() );

    // Auto-hide is turned off before GameState_Start takes over.
    MenuManager.Instance.LoadSpinner.SetAutoHide( false );
    // Go to Card Game
    Game.Instance.SetActiveGameState<GameState_Start>();


  }
}
