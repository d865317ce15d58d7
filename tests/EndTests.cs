/*
 * Builds a full scene for the end of a level or a run, then checks what leaving a level, dying,
 * ending a challenge and destroying the states each do. The scene holds a profile, the managers,
 * the menus, the card containers, the cameras, the UI, a Siege challenge card and a Game with four
 * game states. The constructor runs before every test and wires private fields through Host.Set,
 * so each test starts from the same scene with the play menu pushed. Each test then sets the
 * player's situation, activates a state and advances Host frames before it checks menus, the
 * wormhole style, the saved profile or the static GameState_Level_Out hooks.
 */
using System.Collections.Generic;
using Fentera.Cameras;
using Fentera.Data;
using Fentera.EnvironmentalStates;
using Fentera.PostProcess;
using UnityEngine;
using Xunit;

public class EndTests
{
    private readonly Game m_game;
    private readonly Menu m_defaultMenu;
    private readonly Dictionary<string, EndRunMenu> m_endMenus = new Dictionary<string, EndRunMenu>();
    private readonly Challenge m_challenge;
    private readonly ChallengeCard m_challengeCard;
    private readonly CardContainer m_encounter;
    /// <summary>
    /// Records each call to the static OnComplete hook, so a test can check that completion was
    /// reported exactly once.
    /// </summary>
    private readonly List<string> m_log = new List<string>();

    public EndTests()
    {
        Host.Reset();
        Scene.FreshDataPath();
        Scene.AddProfile();
        // The static hook outlives this instance. It is set again here so the log is fresh for
        // each test, and the last test checks that destroying the state clears it.
        GameState_Level_Out.OnComplete = () => m_log.Add("complete");
        Scene.AddManagers(typeof(Player), typeof(EncounterMusicManager), typeof(CombatManager), typeof(Voice), typeof(MusicManager), typeof(LevelManager), typeof(EnvironmentStateManager), typeof(AssetBundleManager), typeof(AssetManager), typeof(CardTableLoader), typeof(TokenManager), typeof(ShardManager), typeof(EquipmentStats), typeof(UIInputManager), typeof(AddonManager));
        Host.Set(TokenManager.Instance, "m_displayContainer", Container("Tokens"));
        // The crypt scene is loaded so the won-level test can check that leaving the level unloads
        // it.
        LevelManager.Instance.LoadLevel(new LevelManager.Level { SceneName = "crypt" });
        Scene.Build("MenuManager", a_object => Host.Set(a_object.AddComponent<MenuManager>(), "m_scoreMenu", Scene.AddMenu("ScoreMenu")));
        m_defaultMenu = Scene.AddMenu("PlayMenu");
        // The four end-run menus are named after the state fields they fill, and each starts
        // inactive.
        foreach (string name in new[] { "m_deathWoundsMenu", "m_deathStarvationMenu", "m_forfeitMenu", "m_challengeFailMenu" })
        {
            m_endMenus[name] = new GameObject(name).AddComponent<EndRunMenu>();
            m_endMenus[name].gameObject.SetActive(false);
        }
        Scene.Build("Dealer", a_object => Host.Set(a_object.AddComponent<Dealer>(), "m_prop", a_object.AddComponent<AnimatedProp>()));
        Scene.Build("Lights", a_object => Host.Set(a_object.AddComponent<LightingManager>(), "m_caravanOff", new LightingManager.Preset { Lights = a_object.AddComponent<LightGroup>() }));
        Scene.Build("Map", a_object => Host.Set(a_object.AddComponent<Map>(), "m_selectableGroup", a_object.AddComponent<UISelectableGroup>()));
        m_encounter = Container("Encounter");
        CardContainer challenges = Container("Challenges");
        Scene.Build("ChallengeMap", a_object => Host.Set(a_object.AddComponent<ChallengeMap>(), "m_challengeCardContainer", challenges));
        Scene.Build("Decks", a_object =>
        {
            DeckManager decks = a_object.AddComponent<DeckManager>();
            foreach (string field in new[] { "m_offscreenContainer", "m_discardContainer", "m_combatIntroContainer", "m_friendlyContainer", "m_enemyContainer", "m_displayContainer" })
            {
                Host.Set(decks, field, Container(field));
            }
            Host.Set(decks, "m_encounterContainer", m_encounter);
            Host.Set(decks, "m_statHand", Scene.Build("Hand", a_hand => Host.Set(a_hand.AddComponent<StatHand>(), "m_container", Container("HandCards"))).GetComponent<StatHand>());
        });
        Scene.AddCardCamera();
        Host.Set(CardCamera.Instance, "m_exitCombatCamera", Scene.Build("Exit", a_object => Host.Set(a_object.AddComponent<FixedCamera>(), "m_camera", a_object.AddComponent<Camera>())).GetComponent<FixedCamera>());
        UICamera camera = Scene.Build("UICamera", a_object => { a_object.AddComponent<Camera>(); a_object.AddComponent<UICamera>(); }).GetComponent<UICamera>();
        Scene.AddUI3D(a_ui =>
        {
            Host.Set(a_ui, "m_uiCamera", camera);
            Host.Set(a_ui, "m_meshWormhole", Scene.Build("Wormhole", a_object => Host.Set(a_object.AddComponent<MeshWormhole>(), "m_transitionTime", 0.1f)).GetComponent<MeshWormhole>());
            Host.Set(a_ui, "m_cameraFade", a_ui.gameObject.AddComponent<CameraFade>());
            Host.Set(a_ui, "m_actionLights", new GameObject("ActionLights").AddComponent<LightGroup>());
        });
        Scene.Build("UI2D", a_object => Host.Set(a_object.AddComponent<UI2D>(), "m_uiCamera", camera));
        Scene.Build("PlayerCamera", a_object => { a_object.AddComponent<PlayerCamera>(); a_object.AddComponent<CameraFade>(); });
        // The Siege card is created in the encounter container. It is given a token owner, and a
        // Challenge object is built, before CreateChallenge is called on it.
        m_challengeCard = (ChallengeCard)Card.Create(Scene.Build("Siege", a_object => Host.Set(a_object.AddComponent<ChallengeCard>(), "m_id", "Siege")).GetComponent<ChallengeCard>(), m_encounter, true);
        Host.Set(m_challengeCard, "m_tokenOwner", new TokenOwner { TokenInstance = ScriptableObject.CreateInstance<Token>() });
        m_challenge = Scene.Build("Challenge", a_object => a_object.AddComponent<Challenge>()).GetComponent<Challenge>();
        m_challengeCard.CreateChallenge();
        Player.Instance.Init();
        m_game = new GameObject("Game").AddComponent<Game>();
        // The states are built as children of the Game object, in this order.
        AddState<GameState_Level_Out>();
        AddState<GameState_Post>(a_state =>
        {
            Host.Set(a_state, "m_blackBackgroundTransition", a_state.gameObject.AddComponent<Transition>());
            Host.Set(a_state, "m_bleedTransition", a_state.gameObject.AddComponent<Transition>());
            Host.Set(a_state, "m_cardTableDiscard", a_state.gameObject.AddComponent<CardTableDiscard>());
        });
        AddState<GameState_Start>();
        AddState<GameState_ChallengeMap>();
        // The play menu starts on the stack; the tests check whether each ending pops it or keeps
        // it.
        MenuManager.Instance.Push(m_defaultMenu);
    }

    private static CardContainer Container(string a_name)
    {
        // Every container gets a deal duration of zero, so deals in these tests are not spread
        // over time.
        return Scene.Build(a_name, a_object => Host.Set(a_object.AddComponent<CardContainer>(), "m_dealDuration", 0f)).GetComponent<CardContainer>();
    }

    private void AddState<T>(System.Action<T> a_setUp = null) where T : GameState
    {
        Scene.Build(typeof(T).Name, a_object =>
        {
            T state = a_object.AddComponent<T>();
            // Only states that give an end-run menu receive menus. Each receives the play menu and
            // only those end-run menus whose names match a non-public instance field that GetField
            // finds on its type.
            if (typeof(IEndRunGameState).IsAssignableFrom(typeof(T)))
            {
                Host.Set(state, "m_defaultMenu", m_defaultMenu);
                foreach (KeyValuePair<string, EndRunMenu> menu in m_endMenus)
                {
                    if (state.GetType().GetField(menu.Key, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
                    {
                        Host.Set(state, menu.Key, menu.Value);
                    }
                }
            }
            // Any extra setup runs after the menus have been assigned.
            if (a_setUp != null)
            {
                a_setUp(state);
            }
        }, m_game.transform);
    }

    [Fact]
    public void AWonLevelIsLeftForTheTableWithTheDefaultMenuPoppedAndItsCompletionReported()
    {
        // In combat mode, setting the gold does not show at once: Get reads 0 until the level out
        // delivers the 4.
        Player.Instance.SetStatsCombatMode(true);
        Player.Instance.Gold.Set(4, null, null);
        Assert.Equal(0, Player.Instance.Gold.Get());
        Scene.Build("Cave", a_object => Host.Set(a_object.AddComponent<Encounter>(), "m_card", (EncounterCard)Card.Create(Scene.Build("CaveCard", a_card => a_card.AddComponent<EncounterCard>()).GetComponent<EncounterCard>(), m_encounter, true)));

        m_game.SetActiveGameState<GameState_Level_Out>();
        // 200 frames give the level out time to run its transitions before the checks.
        Host.Run(200);

        // A win reports completion once, pops the play menu, opens no end-run menu, unloads crypt
        // and leaves the wormhole in its default style.
        Assert.Equal(new[] { "complete" }, m_log);
        Assert.Equal(4, Player.Instance.Gold.Get());
        Assert.False(MenuManager.Instance.StackContains(m_defaultMenu));
        Assert.Null(MenuManager.Instance.EndRunMenuManager.Current);
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("crypt").isLoaded);
        Assert.Equal(MeshWormhole.WormholeStyle.Default, UI3D.Instance.Wormhole.Style);
    }

    [Fact]
    public void ADeathLeavesTheLevelDarkUnderItsEndRunMenuWhichKeepsTheDefaultMenu()
    {
        // Forfeiting ends the run before the level out starts.
        Player.Instance.TryEndRun(PlayerDeathType.Forfeit, () => { });

        m_game.SetActiveGameState<GameState_Level_Out>();
        Host.Run(200);

        // A death still reports completion once. The active state becomes the current end-run menu
        // owner, both the forfeit menu and the play menu stay on the stack, and the wormhole goes
        // dark.
        Assert.Equal(new[] { "complete" }, m_log);
        Assert.Same(m_game.ActiveGameState, MenuManager.Instance.EndRunMenuManager.Current);
        Assert.True(MenuManager.Instance.StackContains(m_endMenus["m_forfeitMenu"]));
        Assert.True(MenuManager.Instance.StackContains(m_defaultMenu));
        Assert.Equal(MeshWormhole.WormholeStyle.Dark, UI3D.Instance.Wormhole.Style);
    }

    [Theory]
    [InlineData(PlayerDeathType.Combat, "m_deathWoundsMenu", "m_deathWoundsMenu")]
    [InlineData(PlayerDeathType.Starvation, null, "m_deathStarvationMenu")]
    [InlineData(PlayerDeathType.Forfeit, "m_forfeitMenu", "m_forfeitMenu")]
    [InlineData(PlayerDeathType.None, null, "m_challengeFailMenu")]
    public void EachStateGivesTheEndRunMenuOfHowTheRunEnded(PlayerDeathType a_death, string a_levelOutMenu, string a_postMenu)
    {
        // Health and food are set to zero in every row, so only the death type passed to TryEndRun
        // differs between the rows.
        Player.Instance.Health.Set(0f, null, null);
        Player.Instance.Food.Set(0, null, null);
        Player.Instance.TryEndRun(a_death, () => { });

        // The level out gives a menu only for combat and forfeit deaths, and null for starvation
        // and None.
        Assert.Same(a_levelOutMenu == null ? null : m_endMenus[a_levelOutMenu], m_game.GetComponentInChildren<GameState_Level_Out>().GetEndRunMenu());
        m_game.SetActiveGameState<GameState_Post>();
        // The post state gives a menu for every row, using the challenge fail menu when the death
        // type is None.
        Assert.Same(m_endMenus[a_postMenu], ((IEndRunGameState)m_game.ActiveGameState).GetEndRunMenu());
    }

    [Fact]
    public void AnEndedChallengeSavesItsRecordResultAndHighScoreThenStartsAgain()
    {
        // Sets up a successful, scored challenge with one score entry of 120 and a pending bet
        // token named Gold.
        m_challenge.Status = Challenge.StatusType.Success;
        Host.Set(m_challenge, "m_isScored", true);
        Player.Instance.RunScore.Scores.Add(new ScoreData.Entry { Value = 120 });
        Token bet = m_challengeCard.TokenOwner.TokenInstance;
        bet.name = "Gold";
        TokenManager.Instance.PendingChallengeTokens.Add(bet);
        UILabel score = new GameObject("Score").AddComponent<UILabel>();
        UISelectable carryOn = new GameObject("Continue").AddComponent<UISelectable>();
        // The score display is built under the score menu, so it is shown when the post state
        // reaches that menu.
        Scene.Build("Scores", a_object =>
        {
            UIScoreDisplay scores = a_object.AddComponent<UIScoreDisplay>();
            Host.Set(scores, "m_scoreLabel", score);
            Host.Set(scores, "m_highScoreLabel", new GameObject("HighScore").AddComponent<UILabel>());
            Host.Set(scores, "m_background", new GameObject("Background"));
            Host.Set(scores, "m_restart", new GameObject("Restart").AddComponent<UISelectable>());
            Host.Set(scores, "m_continue", carryOn);
        }, MenuManager.Instance.ScoreMenu.transform);

        m_game.SetActiveGameState<GameState_Post>();
        // 300 frames let the post state reach the score screen, where the label shows the run
        // total of 120.
        Host.Run(300);
        Assert.Equal("120", score.text);
        // A selectable group is made current first, and then the continue button is pressed
        // directly.
        Assert.True(UISelection.TrySetGroup(new GameObject("ScoreButtons").AddComponent<UISelectableGroup>()));
        carryOn.SelectAction(null);
        Host.Run(60);

        Assert.IsType<GameState_ChallengeMap>(m_game.ActiveGameState);
        // The profile manager is destroyed and a profile is added again, so the checks below read
        // a newly added profile instead of the one already in memory.
        Object.DestroyImmediate(ProfileManager.Instance.gameObject);
        ProfileData profile = Scene.AddProfile().Profile;
        // The saved data count one Siege completion, record the bet token's name as the gold
        // token, keep 120 as the high score and clear the current challenge.
        Assert.Equal(1, profile.ChallengeData.Find(a_data => a_data.Id == "Siege").TimesCompleted);
        Assert.Equal(bet.name, profile.LastChallengeResult.GoldTokenId);
        Assert.Equal(120, ScoreUtils.CalculateTotal(ScoreUtils.GetHighScore(profile, Player.Instance.RunScore)));
        Assert.Null(ProfileManager.Instance.SaveSlotData.CurrentChallengeId);

        // A later score of 50 for the same challenge card must not replace the recorded 120.
        ScoreData lower = new ScoreData { ChallengeCard = Player.Instance.RunScore.ChallengeCard, Scores = { new ScoreData.Entry { Value = 50 } } };
        ScoreUtils.TrySetHighScore(profile, lower);
        Assert.Equal(120, ScoreUtils.CalculateTotal(ScoreUtils.GetHighScore(profile, lower)));
    }

    [Fact]
    public void TheLevelOutHooksAreClearedWhenItsStateIsDestroyed()
    {
        // Non-null hooks are set so the test can see them cleared; OnComplete was already set in
        // the constructor.
        GameState_Level_Out.OnCleanup = a_transition => null;
        GameState_Level_Out.OnPostCleanup = a_continue => a_continue();

        // Object.Destroy takes effect at the end of the current frame, so one Host frame runs
        // before the hooks are read.
        Object.Destroy(m_game.gameObject);
        Host.Frame();

        Assert.Null(GameState_Level_Out.OnCleanup);
        Assert.Null(GameState_Level_Out.OnPostCleanup);
        Assert.Null(GameState_Level_Out.OnComplete);
    }
}
