/*
 * Drives the exit from a combat level back to the card table. On entry it hides the cursor and
 * starts a coroutine. The coroutine pushes the end-run menu, reports the outcome to music and
 * analytics, and waits for the player's level-out action. It then runs the static OnCleanup
 * coroutine and hands control to OnPostCleanup, which must invoke the callback it receives before
 * anything continues. The continuation covers the wormhole, unloads the environment and combat
 * scenes, reloads the card table and restores lights, cards and cameras; applying the queued
 * player stats then fires OnComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Fentera;
using Fentera.Audio;
using Fentera.Tween;
using Fentera.EnvironmentalStates;
using Fentera.Graphics;
using Fentera.Cameras;
using InControl;

/// <summary>
/// As an ITransition it never reports a skip and always allows proceeding. As an IEndRunGameState
/// it supplies the default menu and an end-run menu chosen by the player's death type.
/// </summary>
public class GameState_Level_Out : GameState, ITransition, IEndRunGameState
{
    public delegate IEnumerator LevelOutDelegate();
    /// <summary>
    /// Cleanup hooks receive this state as the transition, so they can wait through its
    /// WaitForSeconds or read Skip.
    /// </summary>
    public delegate IEnumerator OnCleanupDelegate(ITransition a_transition);

    public delegate void OnCompleteDelegate();
    public delegate void DealerDefeatedDelegate();

    /// <summary>
    /// Returned as DefaultMenu; at the end of the transition its priority is popped, but only when
    /// no end-run menu is current.
    /// </summary>
    [SerializeField]
    private Menu m_defaultMenu = null;
    /// <summary>
    /// Only its presence is checked: when assigned, the combat 3D UI camera is swapped for the
    /// card-table one outside dev runs.
    /// </summary>
    [SerializeField]
    private AudioListener m_cardTableAudioListener = null;
    [SerializeField]
    private Camera m_cardTable3DUICamera = null;
    [SerializeField]
    private Camera m_combat3DUICamera = null;
    /// <summary>
    /// Used for Combat and Wounds deaths, while m_forfeitMenu is used for Forfeit; see
    /// GetEndRunMenu.
    /// </summary>
    [SerializeField]
    private EndRunMenu m_deathWoundsMenu = null;
    [SerializeField]
    private EndRunMenu m_forfeitMenu = null;

    /// <summary>
    /// Optional coroutine started once the player's level-out action is done; Startup waits for it
    /// to finish before the post-cleanup step.
    /// </summary>
    public static OnCleanupDelegate OnCleanup { get; set; }
    /// <summary>
    /// Optional hook handed DoOnPostCleanupComplete as its continuation, so the rest of the exit
    /// only runs once the hook calls that action; when null, the continuation runs at once.
    /// </summary>
    public static Action<System.Action> OnPostCleanup { get; set; }
    /// <summary>
    /// Invoked from Complete, after the queued player stats have been applied.
    /// </summary>
    public static OnCompleteDelegate OnComplete { get; set; }

    //-------------------------------------------------------------------------
    private void OnDestroy()
    {
        // The hooks are static and outlive this instance, so they are cleared here and a later
        // level exit does not call handlers registered against this object.
        OnCleanup = null;
        OnPostCleanup = null;
        OnComplete = null;
    }

    //-------------------------------------------------------------------------
    protected override void OnEnter()
    {
        Debug.Log("GameState_Level_Out.OnEnter");

        // The cursor stays disabled for the whole exit and is turned back on in OnExit.
        UIInputManager.DisableCursor = true;
        StartCoroutine(Startup());
    }

    //-------------------------------------------------------------------------
    protected override void OnExit()
    {
        Debug.Log("GameState_Level_Out.OnExit");

        UIInputManager.DisableCursor = false;
    }

    //-------------------------------------------------------------------------
    private IEnumerator Startup()
    {
        // Profiling stops as the level ends, but only when an analytics instance exists.
        if (PerformanceAnalytics.Instance)
        {
            PerformanceAnalytics.Instance.StopProfiling();
        }

        // Dev runs skip the end-run menu, the music change and the analytics event.
        if (!Game.IsDevRun)
        {
            MenuManager menuManager = MenuManager.Instance;
            // The menu push is awaited, so the menu picked by GetEndRunMenu is in place before the
            // music changes.
            yield return StartCoroutine(menuManager.EndRunMenuManager.PushEndMenu(this));

            PlayerDeathType deathType = Player.Instance.DeathType;
            // The flag is true only when the player did not die: DeathType None gives true, while
            // Forfeit gives false.
            EncounterMusicManager.Instance.PostCombat(deathType == PlayerDeathType.None);

            if (deathType == PlayerDeathType.None)
            {
                Analytics.PostCombatSuccess();
            }
            else
            {
                Analytics.PostCombatFailure();
            }
        }

        PlayerController playerCtrl = PlayerController.Instance;

        if (playerCtrl != null)
        {
            Actor playerActor = playerCtrl.GetComponent<Actor>();

            // The action is looked up once and its IsDone is then polled every frame; if no
            // level-out action is running, the wait is skipped.
            IActionLevelOut action = playerActor.GetRunningAction<IActionLevelOut>();

            while (action != null && !action.IsDone)
            {
                yield return null;
            }
        }

        if (OnCleanup != null)
        {
            // The hook runs as a nested coroutine of this object, so cleanup finishes before
            // OnPostCleanup is reached.
            yield return StartCoroutine(OnCleanup(this));
        }

        if (OnPostCleanup != null)
        {
            OnPostCleanup(DoOnPostCleanupComplete);
        }
        else
        {
            DoOnPostCleanupComplete();
        }
    }

    //-------------------------------------------------------------------------
    private void DoOnPostCleanupComplete()
    {
        StartCoroutine(OnPostCleanupComplete());
    }

    //-------------------------------------------------------------------------
    private IEnumerator OnPostCleanupComplete()
    {
        // Each companion cleans up before the scenes holding combat content are unloaded.
        List<Companion> companions = CombatManager.Instance.Companions;
        for (int c = 0; c < companions.Count; ++c)
        {
            Companion companion = companions[c];
            companion.OnCleanup();
        }

        // The override stays on for the whole transition and is switched off in Complete.
        VsyncManager.SyncToRefreshOverrride = true;
        DeckManager deckManager = DeckManager.Instance;
        Voice.Trigger postTrigger = Voice.Trigger.None;
        PlayerDeathType deathType = Player.Instance.DeathType;
        // A death of any type switches the wormhole to its dark style before it is shown.
        if (deathType != PlayerDeathType.None)
        {
            UI3D.Instance.Wormhole.SetStyle(MeshWormhole.WormholeStyle.Dark);
        }

        // Prepare for the transition.
        StartCoroutine(UI3D.Instance.Wormhole.DisplayPreWormholeMesh());

        // The pre-wormhole mesh coroutine runs alongside this one; this half-second wait gives it
        // a head start before the outward transition.
        yield return new WaitForSeconds(0.5f);

        // The outward transition uses the player camera's fade component and must finish before
        // the mesh wormhole fades in to cover the scene swap.
        yield return StartCoroutine(UI3D.Instance.BeginWormholeTransition(MeshWormhole.Direction.Out, PlayerCamera.Instance.CameraFadeComponent));

        yield return UI3D.Instance.FadeMeshWormholeIn();

        // The card camera stops using the player camera before the combat scene that holds it is
        // unloaded.
        if (CardCamera.Instance)
        {
            CardCamera.Instance.UsePlayerCamera = false;
        }

        yield return null;

        if (!Game.IsDevRun)
        {
            if (m_cardTableAudioListener != null)
            {
                m_combat3DUICamera.gameObject.SetActive(false);
                m_cardTable3DUICamera.gameObject.SetActive(true);
            }
        }

        // The environment state scene is unloaded first; a null operation is not waited on.
        AsyncOperation asyncUnload = EnvironmentStateManager.Instance.UnloadStateScene();

        if (asyncUnload != null)
        {
            yield return asyncUnload;
        }

        // The combat scene is unloaded by the name LevelManager recorded when loading it, and is
        // polled each frame until done.
        AsyncOperation combatUnload = SceneManager.UnloadSceneAsync(LevelManager.Instance.LastLoadedSceneName);

        while (!combatUnload.isDone)
        {
            yield return null;
        }

        // Its asset bundle is released only after the scene is gone.
        AssetBundleManager.Instance.UnloadAssetBundle(LevelManager.Instance.LastLoadedSceneAssetBundle, false, true);

        yield return null;

        InputHintsUI.StopActiveHint();

        // Rumble is stopped on every listed input device so vibration from combat does not
        // continue at the table; null entries are skipped.
        foreach (InputDevice device in InControl.InputManager.Devices)
        {
            if (device != null)
            {
                device.StopVibration();
            }
        }

        // The card-table load routine is stepped by hand, forwarding each value it yields, so it
        // runs inside this coroutine and finishes before the next steps.
        IEnumerator loadCoroutine = CardTableLoader.Instance.LoadRoutine();

        if (loadCoroutine != null)
        {
            while (loadCoroutine.MoveNext())
            {
                yield return loadCoroutine.Current;
            }
        }

        yield return null;

        // Table defaults are restored: no traps, and a game time scale of 1.
        Trap.LevelHasTraps = false;
        Game.Instance.TimeScale = 1f;

        if (!Game.IsDevRun)
        {
            // The default lights come on and the action lights go off; only the default group is
            // null-checked.
            LightGroup defaultLights = UI3D.Instance.DefaultLights;
            LightGroup encounterLights = UI3D.Instance.ActionLights;

            if (defaultLights != null)
            {
                defaultLights.gameObject.SetActive(true);
            }

            encounterLights.gameObject.SetActive(false);
        }

        yield return null;

        UIModels uiModels = UIModels.Instance;

        if (uiModels)
        {
            uiModels.Show();
        }

        deckManager.HideDecksAndSpreads(false);

        yield return null;

        // The dealer goes back to idle before the camera returns to the table.
        Dealer.Instance.PlayAnimation(Dealer.Animation.Idle);

        yield return null;

        if (CaravanEnvironmentStateManager.Instance != null)
        {
            CaravanEnvironmentStateManager.Instance.Show();
        }

        if (!Game.IsDevRun)
        {
            LightingManager.Instance.Preset_CaravanOff.TriggerOff();

            // After a survived combat, each encounter card refreshes its revealed look and is
            // snapped into the combat intro layout with zero duration. After a death, the
            // encounter container only repositions its cards.
            if (deathType == PlayerDeathType.None)
            {
                for (int c = 0; c < deckManager.EncounterContainer.Cards.Count; ++c)
                {
                    Card card = deckManager.EncounterContainer.Cards[c];
                    EncounterCard encounter = card as EncounterCard;

                    if (encounter != null)
                    {
                        encounter.UpdateRevealedAppearance();
                    }

                    CardContainer.ArrangeData data = new CardContainer.ArrangeData();
                    data.Card = card;
                    data.Cards = deckManager.EncounterContainer.Cards;
                    data.Parent = deckManager.CombatIntroContainer.transform;
                    data.Layout = deckManager.CombatIntroContainer.Layout;
                    data.Duration = 0.0f;
                    CardContainer.ArrangeCard(data);
                }
            }
            else
            {
                deckManager.EncounterContainer.RepositionCards(null);
            }

            // The other containers and the stat hand are laid out again; spawner cards are
            // returned one frame later.
            deckManager.FriendlyContainer.RepositionCards(null);
            deckManager.EnemyContainer.RepositionCards(null);
            deckManager.DisplayContainer.RepositionCards(null);
            deckManager.StatHand.ShowHand(false);
            deckManager.StatHand.Container.RepositionCards(null);
            deckManager.StatHand.RefreshStatHand();

            yield return null;

            deckManager.ReturnSpawnerCards(DeckManager.Instance.EnemyContainer);
            deckManager.ReturnSpawnerCards(DeckManager.Instance.FriendlyContainer);
        }

        // The exit-combat camera is added with zero blend time, so the view cuts to it while the
        // wormhole still covers the screen.
        CardCamera.Instance.Add(CardCamera.Instance.ExitCombatCamera, 0.0f);

        yield return null;

        if (!Game.IsDevRun)
        {
            UI2D.Instance.UICamera.enabled = true;
            UI3D.Instance.UICamera.enabled = true;

            if (Voice.Instance != null && postTrigger != Voice.Trigger.None)
            {
                Voice.Instance.PostTrigger(postTrigger);
            }
        }

        // Each AI reference drops its preloaded data now that combat is over.
        foreach (AIRef aiRef in AssetManager.Instance.AIRefs.Assets)
        {
            aiRef.ClearPreload();
        }

        // The wormhole fades out through the UI camera fade before the exit camera is released.
        yield return UI3D.Instance.FadeMeshWormholeOut(UI3D.Instance.UICameraFade, true);

        // Removing the exit-combat camera with a blend eases the view back to the table.
        CardCamera.Instance.Remove(CardCamera.Instance.ExitCombatCamera, 2.0f, 0.0f);

        // After a survived combat, the encounter card plays its portal exit effect, the dealer
        // plays the outro, and the encounter cards move back using the timing values 1.5 and 0.5.
        if (deathType == PlayerDeathType.None)
        {
            Encounter.Instance.Card.TriggerEffect("exit_combat_portal");
            Dealer.Instance.PlayAnimation(Dealer.Animation.CombatOutro);
            deckManager.EncounterContainer.RepositionCards(1.5f, 0.5f);
        }

        // The loop waits for both the camera blend and the encounter card movement, so the menu
        // pop and stat changes happen only after both have ended.
        while (CardCamera.Instance.IsActiveCameraBlending || deckManager.EncounterContainer.IsTransitioning())
        {
            yield return null;
        }

        MenuManager menuManager = MenuManager.Instance;

        // If an end-run menu is showing it stays up; otherwise the default menu's priority is
        // popped.
        if (menuManager.EndRunMenuManager.Current == null)
        {
            menuManager.Pop(m_defaultMenu.Priority);
        }

        Player player = Player.Instance;
        player.SetStatsCombatMode(false);
        // Complete is passed as the callback, so OnComplete fires only after the queued stats are
        // applied.
        player.ApplyQueuedStats(Complete);
    }

    //-------------------------------------------------------------------------
    private void Complete()
    {
        if (OnComplete != null)
        {
            OnComplete();
        }

        // This ends the vsync override that was set when the post-cleanup work began, after the
        // OnComplete handlers have run.
        VsyncManager.SyncToRefreshOverrride = false;
    }

    //-------------------------------------------------------------------------
    public bool Skip
    {
        get { return false; }
    }

    //-------------------------------------------------------------------------
    public IEnumerator WaitForSeconds(float a_time)
    {
        float time = UnityEngine.Time.time;

        while (!Skip && Time.time - time < a_time)
        {
            yield return null;
        }
    }

    //-------------------------------------------------------------------------
    public bool CanProceed
    {
        get { return true; }
    }

    //-------------------------------------------------------------------------
    public Menu DefaultMenu
    {
        get { return m_defaultMenu; }
    }

    //-------------------------------------------------------------------------
    public EndRunMenu GetEndRunMenu()
    {
        // Combat and Wounds share one menu and Forfeit has its own; any other death type,
        // including None, gives null.
        switch (Player.Instance.DeathType)
        {
            case PlayerDeathType.Combat:
            case PlayerDeathType.Wounds:
                return m_deathWoundsMenu;
            case PlayerDeathType.Forfeit:
                return m_forfeitMenu;
        }

        return null;
    }
}
