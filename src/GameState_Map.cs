/*
 * Enters the map view of the card table. Startup checks whether an encounter is active, whether
 * this is a first challenge run and whether a map layout exists. From those it decides whether to
 * push the map menu and move the card camera, and whether to deal a new dungeon, complete one
 * silently, or return to the existing map. The camera move is read from the static MAP_TRANSITION,
 * which is reset to Default and held in m_pendingTransition until TransitionCameraToMap uses it.
 * As an ITransition, the deal sequence can wait through WaitForSeconds and stop early once the
 * skip selectable is chosen.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameState_Map : GameState, ITransition
{
    /// <summary>
    /// Intro has no case in TransitionCameraToMap, so it adds no camera there.
    /// </summary>
    public enum MapCameraTransition
    {
        Default,
        DealSequence,
        Intro,
        Quick,
    }
    /// <summary>
    /// Set before entering this state; Startup reads it once and puts it back to Default.
    /// </summary>
    public static MapCameraTransition MAP_TRANSITION = MapCameraTransition.Default;

    [SerializeField]
    private UISelectable m_skipSelectable = null;
    [SerializeField]
    private UISelectableGroup m_skipSelectableGroup = null;
    [SerializeField]
    private AnimationCurve m_dealAnimationCurve = null;
    /// <summary>
    /// Seconds before the skip control becomes selectable during a new-dungeon deal.
    /// </summary>
    [SerializeField]
    private float m_skipDelay = 0.0f;

    /// <summary>
    /// Set by SkipTransition and cleared at each Startup; both Skip and WaitForSeconds read it.
    /// </summary>
    private bool m_skip = false;
    /// <summary>
    /// When true, the dungeon is completed silently instead of being dealt or returned to.
    /// </summary>
    public static bool FirstChallengeRun = false;
    /// <summary>
    /// A one-shot flag: Startup clears it on an existing map and completes the dungeon silently
    /// with map music.
    /// </summary>
    public static bool QuickDeal = false;
    private MapCameraTransition m_pendingTransition = MapCameraTransition.Default;

    //-------------------------------------------------------------------------
    private void Awake()
    {
        // Selecting the skip control ends the deal transition early.
        m_skipSelectable.SelectAction = delegate(UISelectable c)
        {
            SkipTransition();
        };
    }

    //-------------------------------------------------------------------------
    protected override void OnEnter()
    {
        StartCoroutine(Startup());
    }

    //-------------------------------------------------------------------------
    protected override void OnExit()
    {
    }

    //-------------------------------------------------------------------------
    private float DealSequenceEase(float a_time, float a_from, float a_to, float a_totalDuration)
    {
        return m_dealAnimationCurve.Evaluate(a_time / a_totalDuration);
    }

    //-------------------------------------------------------------------------
    private IEnumerator Startup()
    {
        // Any running camera blend is stopped first, so the map transition starts from a settled
        // camera.
        CardCamera.Instance.StopCurrentBlend();
        bool performCameraTransition = false;
        MenuManager menuManager = MenuManager.Instance;

        if (Encounter.Instance == null)
        {
            // The map menu and camera move happen only when no encounter is active, and not on a
            // first challenge run whose map layout is still missing.
            if (!FirstChallengeRun || Map.Instance.MapLayout != null)
            {
                m_pendingTransition = MAP_TRANSITION;
                performCameraTransition = true;
                MAP_TRANSITION = MapCameraTransition.Default;

                // The push is retried every frame until the menu manager accepts the map menu.
                while (!MenuManager.Instance.Push(menuManager.MapMenu))
                {
                    yield return null;
                }
            }
        }

        m_skip = false;

        if (!CardTableLoader.Instance.IsDefault)
        {
            ChallengeMap.Instance.HidePins();
        }

        ProfileManager.Instance.SetCurrentGamePresence();

        // A missing layout means a fresh dungeon: encounter histories and table decks are cleared
        // and map selection is blocked before any dealing.
        if (Map.Instance.MapLayout == null)
        {
            Encounter.DungeonEncounterHistory.Clear();
            Encounter.LevelEncounterHistory.Clear();
            Voice.Instance.OnNewDungeon();

            UISelection.BlockSelection(Map.Instance.SelectableGroup);

            foreach (CardContainer deck in DeckManager.Instance.TableDecks)
            {
                deck.Clear();
            }

            // A first challenge run moves the camera at once and completes the dungeon without
            // dealing. Otherwise the deal runs as a coroutine that calls OnDealStart to move the
            // camera, and the skip control is enabled after m_skipDelay.
            if (FirstChallengeRun)
            {
                if (performCameraTransition)
                {
                    TransitionCameraToMap();
                }

                CardTableManager.Instance.CompleteSilentDungeon();
                yield return null;
            }
            else
            {
                StartCoroutine(CardTableManager.Instance.StartNewDungeon(this, OnDealStart));
                StartCoroutine(SelectSkip(m_skipDelay));
            }
        }
        else
        {
            // With a layout already in place, the camera moves now. Then a first challenge run
            // completes silently, a quick deal completes silently with map music, and anything
            // else returns to the map.
            if (performCameraTransition)
            {
                TransitionCameraToMap();
            }

            if (FirstChallengeRun)
            {
                Voice.Instance.OnNewDungeon();
                CardTableManager.Instance.CompleteSilentDungeon();
                yield return null;
            }
            else if (QuickDeal)
            {
                QuickDeal = false;
                Voice.Instance.OnNewDungeon();
                UISelection.BlockSelection(Map.Instance.SelectableGroup);
                MusicManager.Instance.Replace(CardTableManager.Instance.MapMusic);
                CardTableManager.Instance.CompleteSilentDungeon();
                yield return null;
            }
            else
            {
                MusicManager.Instance.Replace(CardTableManager.Instance.MapMusic);
                CardTableManager.Instance.ReturnToMap();
            }
        }
    }

    //-------------------------------------------------------------------------
    private void OnDealStart()
    {
        TransitionCameraToMap();
    }

    //-------------------------------------------------------------------------
    private void TransitionCameraToMap()
    {
        // Default uses the camera's standard blend, DealSequence passes 3.0 and 0.5 with the curve
        // ease, Quick passes 0.0, and Intro adds nothing. The pending value is then reset, so a
        // later call uses Default.
        switch (m_pendingTransition)
        {
            case MapCameraTransition.Default:
                CardCamera.Instance.Add(CardCamera.Instance.MapCamera);
                break;
            case MapCameraTransition.DealSequence:
                CardCamera.Instance.Add(CardCamera.Instance.MapCamera, 3.0f, 0.5f, DealSequenceEase);
                break;
            case MapCameraTransition.Quick:
                CardCamera.Instance.Add(CardCamera.Instance.MapCamera, 0.0f);
                break;
        }

        m_pendingTransition = MapCameraTransition.Default;
    }

    //-------------------------------------------------------------------------
    private void SkipTransition()
    {
        // Skipping blocks map selection, sets the flag that WaitForSeconds checks, and switches to
        // map music.
        UISelection.BlockSelection(Map.Instance.SelectableGroup);
        m_skip = true;
        MusicManager.Instance.Replace(CardTableManager.Instance.MapMusic);
    }

    //-------------------------------------------------------------------------
    public bool Skip
    {
        get { return m_skip; }
    }

    //-------------------------------------------------------------------------
    public IEnumerator WaitForSeconds(float a_time)
    {
        // Returns on the first frame after a skip, and otherwise after a_time seconds of game time
        // have passed.
        float time = UnityEngine.Time.time;

        while (!m_skip && Time.time - time < a_time)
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
    private IEnumerator SelectSkip(float a_delay)
    {
        // After the delay the skip group is unlocked; if it can be made the current group, it is
        // then locked there.
        yield return new WaitForSeconds(a_delay);

        UISelection.UnlockGroup(m_skipSelectableGroup);

        if (UISelection.TrySetGroup(m_skipSelectableGroup, false))
        {
            UISelection.LockGroup(m_skipSelectableGroup, null);
        }
    }
}
