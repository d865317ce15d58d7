/*
 * Handles the end of a challenge run, whether it was won, failed or forfeited. Startup reports the
 * outcome and shows an end-run menu. It records stats, scores and tokens and clears table cards
 * and progress. Then it either shows the score screen or goes straight to OnPostComplete. The
 * score screen's close action sets m_repeatChallenge and may choose a companion. DoPostComplete
 * and ResetGame then either rebuild the same challenge and enter GameState_ChallengeSetup, or
 * return the challenge card to the map and enter GameState_Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As an IUISelectionObject it reports the Main category and ignores assignments. As an
/// IEndRunGameState it picks a menu from the end-run type and the death type.
/// </summary>
public class GameState_Post : GameState, IUISelectionObject, IEndRunGameState
{
    [SerializeField]
    private Menu m_defaultMenu = null;
    [SerializeField]
    private EndRunMenu m_deathWoundsMenu = null;
    [SerializeField]
    private EndRunMenu m_deathStarvationMenu = null;
    [SerializeField]
    private EndRunMenu m_forfeitMenu = null;
    /// <summary>
    /// Shown when a Challenge end run has a Fail status.
    /// </summary>
    [SerializeField]
    private EndRunMenu m_challengeFailMenu = null;
    /// <summary>
    /// These transitions auto-show only when this state's own end menu is current, and both are set
    /// to auto-hide before the challenge card is dealt.
    /// </summary>
    [SerializeField]
    private Transition m_blackBackgroundTransition = null;
    [SerializeField]
    private Transition m_bleedTransition = null;
    [SerializeField]
    private MusicSet m_challengeRewardMusic = null;
    /// <summary>
    /// Runs the final discard and calls ResetGame when it is done.
    /// </summary>
    [SerializeField]
    private CardTableDiscard m_cardTableDiscard = null;

    /// <summary>
    /// The challenge is captured at Startup, and later steps and GetEndRunMenu read that captured
    /// instance.
    /// </summary>
    private Challenge m_challenge = null;

    /// <summary>
    /// True when the player chose Restart on the score screen; it decides between setting up the
    /// same challenge again and returning to the start state.
    /// </summary>
    private bool m_repeatChallenge = false;
    /// <summary>
    /// The companion shown on the score screen at Restart; UpdateCompanion copies it into the
    /// challenge deck.
    /// </summary>
    private CompanionCard m_chosenCompanion = null;

    //-------------------------------------------------------------------------
    private bool Failed
    {
        get
        {
            if (Player.Instance.DeathType != PlayerDeathType.None)
            {
                return true;
            }

            if (Challenge.Instance.Status == Challenge.StatusType.Fail)
            {
                return true;
            }

            return false;
        }
    }

    //-------------------------------------------------------------------------
    protected override void OnEnter()
    {
        Debug.Log("GameState_Post.OnEnter");
        StartCoroutine(Startup());
    }

    //-------------------------------------------------------------------------
    protected override void OnExit()
    {
        Debug.Log("GameState_Post.OnExit");

        MenuManager.Instance.PopAll(MenuManager.StackPriority.Primary);
    }

    //-------------------------------------------------------------------------
    private IEnumerator Startup()
    {
        // Per-run lists and the restart choice are reset at the start of every run end.
        Adventure.LastChosenCards.Clear();
        Adventure.CardsToRecirculate.Clear();
        Adventure.LastDealerCardInstances.Clear();
        m_repeatChallenge = false;
        m_chosenCompanion = null;
        m_challenge = Challenge.Instance;

        // Listeners are told about the finished challenge before anything else changes.
        if (ChallengeManager.OnChallengeCompleted != null)
        {
            ChallengeManager.OnChallengeCompleted(m_challenge);
        }

        PlayerDeathType deathType = Player.Instance.DeathType;

        // Each death type has its own voice line, with Combat sharing the Wounds line; None posts
        // nothing.
        switch (deathType)
        {
            case PlayerDeathType.Combat:
            case PlayerDeathType.Wounds:
                Voice.Instance.PostTrigger(Voice.Trigger.DieWounds);
                break;
            case PlayerDeathType.Starvation:
                Voice.Instance.PostTrigger(Voice.Trigger.DieStarvation);
                break;
            case PlayerDeathType.Forfeit:
                Voice.Instance.PostTrigger(Voice.Trigger.DieForfeit);
                break;
        }

        // Selection on this object stays blocked until result processing ends, just before the
        // scores are shown.
        UISelection.BlockSelection(this);

        MenuManager menuManager = MenuManager.Instance;
        bool additionalFailTransitions = false;
        bool failDelay = false;
        // Once the push finishes, any current end menu turns on the failure delays; if that menu
        // is this state itself, the black and bleed transitions also auto-show.
        yield return StartCoroutine(menuManager.EndRunMenuManager.PushEndMenu(this));

        if (menuManager.EndRunMenuManager.Current != null)
        {
            failDelay = true;

            if (menuManager.EndRunMenuManager.Current == this)
            {
                additionalFailTransitions = true;
            }
        }

        while (menuManager.IsTransitioning)
        {
            yield return null;
        }

        Analytics.PostChallengeResult(m_challenge.Status);

        // Success and SuccessToken both count as a completion; any other status floats the
        // challenge tokens instead.
        if (m_challenge.Status == Challenge.StatusType.Success ||
            m_challenge.Status == Challenge.StatusType.SuccessToken)
        {
            ++m_challenge.Data.TimesCompleted;
        }
        else
        {
            TokenManager.Instance.FloatChallengeTokens(false);
        }

        ShardManager.Instance.OnChallengeEnd();

        // Scores are handled only for scored challenges whose run recorded a challenge card.
        // Uploading is skipped for save slots that use mods, but the run is still saved and
        // checked for a high score.
        if (m_challenge.IsScored && !string.IsNullOrEmpty(Player.Instance.RunScore.ChallengeCard))
        {
            if (!ProfileManager.Instance.SaveSlotData.UsesMods)
            {
                int total = ScoreUtils.CalculateTotal(Player.Instance.RunScore);
                int companionType = Player.Instance.RunScore.CompanionType;
                Debug.Log(Player.Instance.RunScore.ChallengeCard + "_" + companionType);
                int freeScore = ScoreUtils.CalculateBestCompanionFreeScore(ProfileManager.Instance.Profile, total);

                // A total of zero or less is never uploaded. When the best companion-free score
                // differs from the total, -1 is sent instead; for example, a total of 900 with a
                // free score of 850 uploads 900 and -1.
                if (total > 0)
                {
                    // Keep last companion data.  If the free score is negative, the allow modded is false
                    if (freeScore != total)
                    {
                        freeScore = -1;
                    }

                    if (!DebugMenu_Cheats.DisablePointUploading)
                    {
                        Fentera.Platform.PlatformLocator.GetCurrentPlatform().SetScore(Player.Instance.RunScore.ChallengeCard, companionType.ToString(), total, freeScore);
                    }
                }
            }

            ScoreUtils.SaveRun(ProfileManager.Instance.Profile, Player.Instance.RunScore);
            ScoreUtils.TrySetHighScore(ProfileManager.Instance.Profile, Player.Instance.RunScore);
        }

        ProfileManager.Instance.SetCurrentGamePresence();

        // The top encounter is peeked and stopped on each pass, so the loop ends only once
        // StopBehaviour takes it off the stack.
        while (Encounter.EncounterStack.Count > 0)
        {
            Encounter encounter = Encounter.EncounterStack.Peek();
            encounter.StopBehaviour();
        }

        if (additionalFailTransitions)
        {
            m_blackBackgroundTransition.SetAutoShow();
            m_bleedTransition.SetAutoShow();
        }

        // Failures wait two seconds here and one more second after the menus are swapped.
        if (failDelay)
        {
            yield return new WaitForSeconds(2.0f);
        }

        m_blackBackgroundTransition.SetAutoHide(false);
        m_bleedTransition.SetAutoHide(false);

        // The challenge card is dealt to the container the token manager picks for it.
        Card.Deal(new Card.DealData
        {
            Card = m_challenge.Card,
            ToContainer = TokenManager.Instance.GetContainerForCard(m_challenge.Card, false)
        });

        Map.Instance.Complete = false;

        DeckManager deckManager = DeckManager.Instance;
        deckManager.ReturnSpawnerCards(DeckManager.Instance.EnemyContainer);
        deckManager.ReturnSpawnerCards(DeckManager.Instance.FriendlyContainer);
        deckManager.HidePlayerHand(false, false);

        // The default menu is popped by priority and pushed again, and then the end-run menus are
        // cleared.
        menuManager.Pop(m_defaultMenu.Priority);
        menuManager.Push(m_defaultMenu);
        menuManager.EndRunMenuManager.Clear();

        if (failDelay)
        {
            yield return new WaitForSeconds(1.0f);
        }

        // Token bets are lost first, then shard bets, each one awaited in turn.
        yield return StartCoroutine(TokenManager.Instance.LoseBet(null));
        yield return StartCoroutine(ShardManager.Instance.LoseBet(null));

        // Both discards start together and are then awaited; a null result means there is nothing
        // to wait for.
        CardBatchDeal displayDeal = deckManager.DisplayContainer.DiscardAll(null);
        CardBatchDeal encounterDeal = deckManager.EncounterContainer.DiscardAll(null);

        while (displayDeal != null && !displayDeal.Done)
        {
            yield return null;
        }

        while (encounterDeal != null && !encounterDeal.Done)
        {
            yield return null;
        }

        TokenManager tokenManager = TokenManager.Instance;

        // A remaining bet is moved to pending, so ApplyPendingData includes it in the result.
        if (tokenManager.HasBet)
        {
            tokenManager.BetTokenToPending(tokenManager.CurrentBet);
        }

        Fentera.Data.ChallengeResultData challengeResult = new Fentera.Data.ChallengeResultData(m_challenge.Id);
        Challenge.SaveToProfile(m_challenge);

        tokenManager.ApplyPendingData(m_challenge, challengeResult, null);

        // The result is kept only if it carries a gold token id or a silver token; otherwise the
        // profile stores null as its last result.
        if (string.IsNullOrEmpty(challengeResult.GoldTokenId) && challengeResult.SilverToken == false)
        {
            challengeResult = null;
        }

        EquipmentStats.Instance.ClearChallengeData();

        ProfileManager.Instance.Profile.LastChallengeResult = challengeResult;
        ProfileManager.Instance.ClearProgress();

        // Pending tokens are activated with the death type after progress has been cleared.
        yield return StartCoroutine(tokenManager.ActivatePending(deathType));

        UISelection.UnblockSelection(this);

        // Scored challenges go through the score screen, whose close handler later calls
        // OnPostComplete.
        if (m_challenge.IsScored)
        {
            yield return StartCoroutine(DisplayScores());
        }
        else
        {
            OnPostComplete();
        }
    }

    //-------------------------------------------------------------------------
    private void OnPostComplete()
    {
        StartCoroutine(DoPostComplete());
    }

    //-------------------------------------------------------------------------
    private IEnumerator DoPostComplete()
    {
        // Unclaimed tokens first play the lose-bet animation against the challenge card.
        if (TokenManager.Instance.HasUnclaimedChallengeTokens)
        {
            yield return StartCoroutine(TokenManager.Instance.PlayLoseBetAnimation(m_challenge.Card, null));
        }

        TokenManager.Instance.OnChallengeComplete();

        // A restart keeps the current card-table scene; otherwise the default scene is loaded
        // before rule changes are unequipped.
        if (!m_repeatChallenge)
        {
            yield return StartCoroutine(CardTableLoader.Instance.SetScene(CardTableLoader.CardTableSceneType.Default, null, null));
        }

        PlayerRuleChanges.UnequipAll();

        // ResetGame runs once the discard completes.
        m_cardTableDiscard.Execute(ResetGame);
    }

    //-------------------------------------------------------------------------
    private IEnumerator DisplayScores()
    {
        // Waits for menus to settle, then fills the score display with this run and the stored
        // high score and subscribes the close handler. It retries pushing the score menu every
        // frame, then animates the scoreboard once the push transition ends.
        MenuManager menuManager = MenuManager.Instance;

        while (menuManager.IsTransitioning)
        {
            yield return null;
        }

        Voice.Instance.PostTrigger(Voice.Trigger.ChallengeScore);

        Fentera.Data.ScoreData runScores = Player.Instance.RunScore;
        Fentera.Data.ScoreData highScore = ScoreUtils.GetHighScore(ProfileManager.Instance.Profile, runScores);

        UIScoreDisplay scoreUI = MenuManager.Instance.ScoreMenu.GetComponentInChildren<UIScoreDisplay>(true);
        scoreUI.OnCloseEvent += HandleOnScoresClosed;
        scoreUI.SetBackground(false);
        scoreUI.DisplayScores(runScores, highScore, true, true);

        while (MenuManager.Instance.Push(MenuManager.Instance.ScoreMenu) == false)
        {
            yield return null;
        }

        while (menuManager.IsTransitioning)
        {
            yield return null;
        }

        scoreUI.AnimateScoreboard();
    }

    //-------------------------------------------------------------------------
    private void HandleOnScoresClosed(UIScoreDisplay.CloseAction a_closeAction, UIScoreDisplay a_scoreDisplay)
    {
        // The handler unsubscribes first, so one close only triggers it once.
        a_scoreDisplay.OnCloseEvent -= HandleOnScoresClosed;

        // Only Restart keeps a companion choice and sets the repeat flag; any other close action
        // leads back to the start state.
        if (a_closeAction == UIScoreDisplay.CloseAction.Restart)
        {
            m_chosenCompanion = a_scoreDisplay.CurrentCompanion;
            m_repeatChallenge = true;
        }
        else
        {
            m_repeatChallenge = false;
        }


        StartCoroutine(CloseScoreDialog());
    }

    //-------------------------------------------------------------------------
    private IEnumerator CloseScoreDialog()
    {
        // The pop is retried every frame until it succeeds; on a restart, the 3D UI camera then
        // fades to black over half a second.
        while (!MenuManager.Instance.Pop(MenuManager.Instance.ScoreMenu.Priority))
        {
            yield return null;
        }

        if (m_repeatChallenge)
        {
            UI3D.Instance.UICameraFade.FadeToColor(Color.black, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        OnPostComplete();
    }

    //-------------------------------------------------------------------------
    private void ResetGame()
    {
        // The win line plays for any run that did not fail. Without a restart, a card away from
        // the map's container is dealt back over 0.5 and the state switches in the deal callback;
        // a card already there switches state at once. A restart skips moving the card.
        if (!Failed)
        {
            Voice.Instance.PostTrigger(Voice.Trigger.Win);
        }

        if (Challenge.Instance.Card.Container != ChallengeMap.Instance.ChallengeCardContainer)
        {
            if (m_repeatChallenge)
            {
                OnReadyForReset();
            }
            else
            {
                Card.Deal(Challenge.Instance.Card, ChallengeMap.Instance.ChallengeCardContainer, 0.5f, OnChallengeCardReturn);
            }
        }
        else
        {
            if (m_repeatChallenge)
            {
                OnReadyForReset();
            }
            else
            {
                OnChallengeCardReturn(null, null);
            }
        }
    }

    //-------------------------------------------------------------------------
    private void OnReadyForReset()
    {
        // The order matters. The player is cleared and reinitialised, the challenge is recreated
        // before the companion override and the attempt count are saved, and the starting cards
        // are created. Only then is the ChallengeSetup restart flag set and that state activated.
        Player.Instance.ClearInventory();
        Player.Instance.Init();
        Analytics.Reset();

        ChallengeCard challengeCard = Challenge.Instance.ChallengeCard;
        challengeCard.CreateChallenge();
        UpdateCompanion();

        ++Challenge.Instance.Data.TimesAttempted;
        Challenge.SaveToProfile(Challenge.Instance);

        Analytics.PostChallengeStart();
        CreateCards();

        MusicManager.Instance.Replace(CardTableManager.Instance.MapMusic);
        GameState_ChallengeSetup.m_restart = true;
        Game.Instance.SetActiveGameState<GameState_ChallengeSetup>();
    }

    //-------------------------------------------------------------------------
    private void UpdateCompanion()
    {
        // Finds the first deck card that is a companion with the same type mask as the chosen one
        // and replaces the challenge's companion data with a copy of that card's data. If no
        // companion was chosen or none matches, the data is left unchanged.
        if (m_chosenCompanion != null)
        {
            Card card = Player.Instance.DeckCardSet.Cards.Find(delegate (Card c)
            {
                CompanionCard companionCard = c as CompanionCard;
                return companionCard != null && companionCard.CompanionTypeMask == m_chosenCompanion.CompanionTypeMask;
            });

            if (card != null)
            {
                Challenge.Instance.PlayerDeckData.CompanionCardData.Clear();
                Challenge.Instance.PlayerDeckData.CompanionCardData.Add(new Fentera.Data.CardData(card.CardData));
            }
        }
    }

    //-------------------------------------------------------------------------
    private void CreateCards()
    {
        // Starting deck data comes from the dungeon for the player's deck set, and each entry is
        // created as a card in the starting deck.
        List<Fentera.Data.CardData> cards = Challenge.Instance.Dungeon.CreateStartingDeckData(Player.Instance.DeckCardSet);

        foreach (Fentera.Data.CardData data in cards)
        {
            Card.Create(data, DeckManager.Instance.StartingDeck, true);
        }
    }

    //-------------------------------------------------------------------------
    private void OnChallengeCardReturn(Card a_card, CardContainer a_container)
    {
        // The card and container arguments are ignored; ResetGame passes null for both when the
        // card is already in place.
        Game.Instance.SetActiveGameState<GameState_Start>();
    }

    //-------------------------------------------------------------------------
    public SelectionCategory SelectionCategory
    {
        get { return SelectionCategory.Main; }
        set { }
    }
    //-------------------------------------------------------------------------
    public Menu DefaultMenu
    {
        get { return m_defaultMenu; }
    }

    //-------------------------------------------------------------------------
    public EndRunMenu GetEndRunMenu()
    {
        // Checked in order: a Challenge end with a Fail status, then Forfeit, then Death split by
        // death type. Any other combination, such as a Challenge end that did not fail, returns
        // null.
        EndRunMenu endRunMenu = null;
        PlayerEndRunType endRunType = Player.Instance.EndRunType;

        if (endRunType == PlayerEndRunType.Challenge && m_challenge.Status == Challenge.StatusType.Fail)
        {
            endRunMenu = m_challengeFailMenu;
        }
        else if (endRunType == PlayerEndRunType.Forfeit)
        {
            endRunMenu = m_forfeitMenu;
        }
        else if (endRunType == PlayerEndRunType.Death)
        {
            PlayerDeathType deathType = Player.Instance.DeathType;

            if (deathType == PlayerDeathType.Combat || deathType == PlayerDeathType.Wounds)
            {
                endRunMenu = m_deathWoundsMenu;
            }
            else if (deathType == PlayerDeathType.Starvation)
            {
                endRunMenu = m_deathStarvationMenu;
            }
        }

        return endRunMenu;
    }
}
