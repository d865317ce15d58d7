/*
 * Tests for the boot flow, from the start screen through save slot choice to the state the game
 * lands in. xUnit builds a new instance for each test, so the constructor lays out a complete
 * scene every time. That scene holds the manager singletons, a UI camera, the menu manager, one
 * challenge tier, the save slot selector with its row template and dialogues, and a Game whose
 * GameState components are its children. Each test then activates a state, feeds input through
 * Scene.Press and advances frames with Host.Run. It asserts on the active state, on ProfileManager
 * and on the files under Application.persistentDataPath.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentera.Data;
using InControl;
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Inactive parent for every template this class builds. Objects under it stay inactive in the
    /// hierarchy, so they act as templates rather than live scene objects.
    /// </summary>
    private readonly GameObject m_assets;
    private readonly Game m_game;
    private readonly ChallengeCard m_firstChallenge;
    private readonly UISaveSlotSelector m_selector;
    private readonly Dialogue m_updateDialogue;
    /// <summary>
    /// Not readonly because these two fields are assigned inside lambdas passed to Scene.Build and
    /// AddState. C# does not allow a readonly field to be assigned there, even when the lambda is
    /// created in the constructor.
    /// </summary>
    private Menu m_slotMenu;
    private Menu m_tokenMenu;

    public BootTests()
    {
        Host.Reset();
        // The deletion test asserts that the data path ends up with no files at all. The slot
        // tests check for exact file names. Both rely on each run starting from a fresh data path.
        Scene.FreshDataPath();
        m_assets = new GameObject("Assets");
        m_assets.SetActive(false);
        // The tests below reach these through their Instance properties, for example
        // ProfileManager.Instance, Player.Instance and TokenManager.Instance.
        Scene.AddManagers(typeof(UIInputManager), typeof(UIManager), typeof(LanguageManager), typeof(Player), typeof(ShardManager), typeof(TokenManager), typeof(EquipmentStats), typeof(AddonManager), typeof(CardTableLoader), typeof(AssetManager), typeof(AssetBundleManager), typeof(CardManager), typeof(SteamManager), typeof(ProfileManager));
        // The UI camera is built before UI3D so that UI3D's m_uiCamera can point at it. The first
        // test reads its enabled flag through UI3D.Instance.UICamera.cachedCamera.
        UICamera camera = Scene.Build("UICamera", a_object => { a_object.AddComponent<Camera>(); a_object.AddComponent<UICamera>(); }).GetComponent<UICamera>();
        Scene.AddUI3D(a_ui => Host.Set(a_ui, "m_uiCamera", camera));
        Scene.Build("MenuManager", a_object =>
        {
            MenuManager menus = a_object.AddComponent<MenuManager>();
            Host.Set(menus, "m_dialogueRoot", a_object.transform);
            Host.Set(menus, "m_loadSpinner", a_object.AddComponent<Transition>());
            Host.Set(menus, "m_modConfigMenu", Scene.AddMenu("ModConfig"));
        });
        // The template's name, FirstChallenge, is the same Id that the routing test later records
        // in the profile's ChallengeData.
        m_firstChallenge = Prefab("FirstChallenge").AddComponent<ChallengeCard>();
        Scene.Build("Challenges", a_object => Host.Set(a_object.AddComponent<ChallengeManager>(), "m_tiers", new List<ChallengeManager.ChallengeTier> { new ChallengeManager.ChallengeTier { Challenges = { m_firstChallenge } } }));
        Scene.Build("StartScreenController", a_object => a_object.AddComponent<StartScreenController>());
        // One option only, so AddDialogue creates no right-hand links for it. It becomes
        // GameState_Profile's update dialogue template further down.
        m_updateDialogue = AddDialogue("UpdateDialogue", 1);
        m_selector = Scene.Build("Slots", a_object =>
        {
            UISaveSlotSelector selector = a_object.AddComponent<UISaveSlotSelector>();
            // The slot menu is both the selector's menu and the container its rows go into. That
            // is why Row searches m_slotMenu for the row components.
            Menu menu = m_slotMenu = Scene.AddMenu("SlotMenu");
            // The back button is parented under the menu, so it sits in the same menu as the slot
            // rows.
            UISelectable back = new GameObject("Back").AddComponent<UISelectable>();
            back.transform.parent = menu.transform;
            Host.Set(selector, "m_Menu", menu);
            Host.Set(selector, "m_SelectableGroup", menu.gameObject.AddComponent<UISelectableGroup>());
            Host.Set(selector, "m_ItemContainer", menu.transform);
            Host.Set(selector, "m_SaveSlotSelectorPrefab", SlotPrefab());
            Host.Set(selector, "m_backButtonSelectable", back);
            // The delete and mod dialogues each get two options, joined by a right-hand link. The
            // workshop dialogue gets only one.
            Host.Set(selector, "m_deleteConfirmationPopup", AddDialogue("DeleteDialogue", 2));
            Host.Set(selector, "m_modConfirmationPopup", AddDialogue("ModDialogue", 2));
            Host.Set(selector, "m_modWorkshopConfirmationPopup", AddDialogue("WorkshopDialogue", 1));
        }).GetComponent<UISaveSlotSelector>();
        // Every state below is built as a child of this object, through AddState.
        m_game = new GameObject("Game").AddComponent<Game>();
        AddState<GameState_StartScreen>(a_state =>
        {
            Host.Set(a_state, "m_idleMenu", Scene.AddMenu("IdleMenu"));
            Host.Set(a_state, "m_outMenu", Scene.AddMenu("OutMenu"));
        });
        AddState<GameState_Profile>(a_state => Host.Set(a_state, "m_profileUpdateDialoguePrefab", m_updateDialogue));
        AddState<GameState_Start>();
        // The token menu is captured here so the unlock test can check that it is no longer on the
        // MenuManager stack once the state has finished.
        AddState<GameState_TokenUnlock>(a_state => Host.Set(a_state, "m_menu", m_tokenMenu = Scene.AddMenu("TokenMenu")));
        AddState<GameState_Intro>();
        AddState<GameState_Attract>();
        AddState<GameState_ChallengeMap>();
        AddState<GameState_Map>(a_state => Host.Set(a_state, "m_skipSelectable", a_state.gameObject.AddComponent<UISelectable>()));
    }

    private GameObject Prefab(string a_name)
    {
        GameObject prefab = new GameObject(a_name);
        prefab.transform.parent = m_assets.transform;
        return prefab;
    }

    /// <summary>
    /// Builds a child of the Game named after the state type and adds the state component to it.
    /// a_setUp, when given, runs right after AddComponent, so it can fill serialized fields before
    /// the test runs any frames.
    /// </summary>
    private void AddState<T>(System.Action<T> a_setUp = null) where T : GameState
    {
        Scene.Build(typeof(T).Name, a_object =>
        {
            T state = a_object.AddComponent<T>();
            if (a_setUp != null)
            {
                a_setUp(state);
            }
        }, m_game.transform);
    }

    /// <summary>
    /// Builds a dialogue template with a_options selectable children, all in one group. Each option
    /// is linked to the next through selectOnRight. With two options, the second loop runs once and
    /// sets Option0.selectOnRight to Option1, so a DPadRight press moves from the first option to
    /// the second. With one option, the loop does not run.
    /// </summary>
    private Dialogue AddDialogue(string a_name, int a_options)
    {
        GameObject prefab = Prefab(a_name);
        Dialogue dialogue = prefab.AddComponent<Dialogue>();
        Host.Set(dialogue, "m_priority", MenuManager.StackPriority.Dialogue);
        UISelectableGroup group = prefab.AddComponent<UISelectableGroup>();
        Host.Set(dialogue, "m_group", group);
        UISelectable[] options = new UISelectable[a_options];
        for (int i = 0; i < a_options; ++i)
        {
            options[i] = new GameObject("Option" + i).AddComponent<UISelectable>();
            options[i].transform.parent = prefab.transform;
            group.Add(options[i]);
        }
        for (int i = 1; i < a_options; ++i)
        {
            options[i - 1].selectOnRight = options[i];
        }
        Host.Set(dialogue, "m_options", options);
        return dialogue;
    }

    /// <summary>
    /// A row of the slot menu: the slot, its delete button to the right and its mod button below.
    /// </summary>
    private UISaveSlotContainer SlotPrefab()
    {
        GameObject row = Prefab("SlotRow");
        UISaveSlotContainer container = row.AddComponent<UISaveSlotContainer>();
        Host.Set(container, "m_selectableGroup", row.AddComponent<UISelectableGroup>());
        // Each of the four selectables gets its own child, named after the field it fills, plus a
        // UIButtonColor.
        foreach (string field in new[] { "m_selectable", "m_deleteButtonSelectable_Standalone", "m_deleteButtonSelectable_Other", "m_modButtonSelectable" })
        {
            GameObject part = new GameObject(field);
            part.transform.parent = row.transform;
            Host.Set(container, field, part.AddComponent<UISelectable>());
            part.AddComponent<UIButtonColor>();
        }
        // The four text fields each get a child carrying a label from Scene.AddLabel.
        foreach (string field in new[] { "m_SlotNameLabel", "m_SlotDateLabel", "m_SubheadingLabel", "m_PercentLabel" })
        {
            GameObject part = new GameObject(field);
            part.transform.parent = row.transform;
            Host.Set(container, field, Scene.AddLabel(part));
        }
        Host.Set(container, "m_HighlightSprite", new GameObject("Highlight"));
        Host.Set(container, "m_ChallengeSpriteIcon", row.AddComponent<UISprite>());
        Host.Set(container, "m_percentCompleteSprite", new GameObject("Percent").AddComponent<UISprite>());
        Host.Set(container, "m_ModPing", new GameObject("Ping").AddComponent<UIPanel>());
        Host.Set(container, "m_EmptyString", new StringLink { Key = "slot_empty" });
        Host.Set(container, "m_ChallengeMapString", new StringLink { Key = "slot_map" });
        return container;
    }

    private UISaveSlotContainer Row(int a_slot)
    {
        // Passing true to GetComponentsInChildren includes inactive rows. Single throws unless
        // exactly one row reports the requested Slot.
        return m_slotMenu.GetComponentsInChildren<UISaveSlotContainer>(true).Single(a_row => a_row.Slot == a_slot);
    }

    /// <summary>
    /// Enters the profile state and moves down a_slot times from the first row, then confirms and
    /// runs 10 frames so the chosen state can take over. ChooseSlot(1) makes one DPadDown press,
    /// then Action1.
    /// </summary>
    private void ChooseSlot(int a_slot)
    {
        m_game.SetActiveGameState<GameState_Profile>();
        for (int i = 0; i < a_slot; ++i)
        {
            Scene.Press(InputControlType.DPadDown);
        }
        Scene.Press(InputControlType.Action1);
        Host.Run(10);
    }

    [Fact]
    public void TheStartScreenWaitsForSelectThenGoesToTheProfile()
    {
        // Five frames without input leave the start screen in place, with the UI camera still
        // disabled.
        m_game.SetActiveGameState<GameState_StartScreen>();
        Host.Run(5);
        Assert.IsType<GameState_StartScreen>(m_game.ActiveGameState);
        Assert.False(UI3D.Instance.UICamera.cachedCamera.enabled);

        // One Action1 press and three frames move the game to the profile state. The camera is now
        // on and the load spinner is showing.
        Scene.Press(InputControlType.Action1);
        Host.Run(3);
        Assert.IsType<GameState_Profile>(m_game.ActiveGameState);
        Assert.True(UI3D.Instance.UICamera.cachedCamera.enabled);
        Assert.True(MenuManager.Instance.LoadSpinner.IsShown);
    }

    [Fact]
    public void ANewSlotIsSavedToDiskListedAfterARestartAndAFirstRunGoesToTheIntro()
    {
        // Choosing the second row creates slot 1, writes slot1.json and, since the new profile
        // counts as a first run, goes to the intro.
        ChooseSlot(1);

        Assert.Equal(1, ProfileManager.Instance.SaveSlot);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "slot1.json")));
        Assert.IsType<GameState_Intro>(m_game.ActiveGameState);
        Assert.True(GameState_Start.IsFirstRun(ProfileManager.Instance.Profile));

        // Object.Destroy takes effect at the end of a frame, so one frame runs before a new
        // ProfileManager is made. The new one must then read the slot back from disk.
        Object.Destroy(ProfileManager.Instance.gameObject);
        Host.Frame();
        ProfileManager profiles = new GameObject("ProfileManager").AddComponent<ProfileManager>();
        Assert.Equal(1, ProfileUtils.GetUsedSlotCount(profiles.ProfileCollection));
        // One used and two free slots: the collection has three slots in total.
        Assert.Equal(2, ProfileUtils.GetNumFreeSlots(profiles.ProfileCollection));
        // Init rebuilds the rows from the reloaded collection, so row 1 shows the saved data and
        // row 0 stays empty.
        m_selector.Init();
        Assert.True(Row(1).HasData);
        Assert.False(Row(0).HasData);
    }

    [Fact]
    public void ASlotIsDeletedOnlyOnceItsDialogueConfirmsAndBackEndsTheChoiceWithNoSlotEvenAfterAChoiceWithoutBack()
    {
        // Fills slot 0 and unloads it, so the row has data but no profile is loaded.
        ProfileManager.Instance.SetPlayerProfile(0);
        ProfileManager.Instance.UnloadProfile();
        // A choice is run to completion on the selector before the profile state starts its own
        // choice. The final steps check that Back still ends with no slot afterwards.
        m_selector.StartCoroutine(m_selector.ChooseSlot(true));
        Scene.Press(InputControlType.Action1);
        Host.Run(10);
        m_game.SetActiveGameState<GameState_Profile>();
        // DPadRight moves from the slot to its delete button, and Action1 opens the dialogue. A
        // second DPadRight moves to the dialogue's second option. Confirming that option leaves
        // the row's data in place.
        Scene.Press(InputControlType.DPadRight);
        Scene.Press(InputControlType.Action1);
        Scene.Press(InputControlType.DPadRight);
        Scene.Press(InputControlType.Action1);
        Assert.True(Row(0).HasData);

        // Two more confirms delete the slot. Both the row's data and slot0.json are gone.
        Scene.Press(InputControlType.Action1);
        Scene.Press(InputControlType.Action1);
        Assert.False(Row(0).HasData);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "slot0.json")));

        // Three DPadDown presses and Action1 reach the back button. SaveSlot is already -1 before
        // any frame runs.
        for (int i = 0; i < 3; ++i)
        {
            Scene.Press(InputControlType.DPadDown);
        }
        Scene.Press(InputControlType.Action1);
        Assert.Equal(-1, ProfileManager.Instance.SaveSlot);
        Host.Run(10);
        Assert.IsType<GameState_Intro>(m_game.ActiveGameState);
        // After Back the game still goes to the intro, without writing any slot file.
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath));
    }

    [Fact]
    public void ModdingASlotOffersACopyOnlyWithAFreeSlotAndCloningNeedsOne()
    {
        // With a mod active, the selector's mod button and ModManager have something to act on.
        new GameObject("Mods").AddComponent<ModManager>().Mods.Add("BiggerMaps");
        for (int i = 0; i < 3; ++i)
        {
            // Fills all three slots, so CloneDataInSlot has nowhere to put a copy and returns
            // null.
            ProfileManager.Instance.SetPlayerProfile(i);
        }
        ProfileManager.Instance.UnloadProfile();
        Assert.Null(ProfileUtils.CloneDataInSlot(ProfileManager.Instance.ProfileCollection, 0));

        // Clearing slot 2 frees one slot for the copy made by the following presses.
        ProfileUtils.ClearDataInSlot(ProfileManager.Instance.ProfileCollection, 2);
        m_game.SetActiveGameState<GameState_Profile>();
        // Right then down moves from slot 0 to its mod button. The two confirms open the mod
        // dialogue and accept it.
        Scene.Press(InputControlType.DPadRight);
        Scene.Press(InputControlType.DPadDown);
        Scene.Press(InputControlType.Action1);
        Scene.Press(InputControlType.Action1);
        // The modded copy lands in the freed slot 2, and slot 0 stays unmodded.
        Assert.True(Row(2).Data.UsesMods);
        Assert.False(Row(0).Data.UsesMods);
        Assert.True(ProfileUtils.HasModdedSlots(ProfileManager.Instance.ProfileCollection));
        // A modded row's own mod button is disabled. Its delete button is still part of its
        // selectable group.
        Assert.False(Row(2).ModSelectable.IsEnabled);
        Assert.True(Row(2).SelectableGroup.Contains(Row(2).DeleteSelectable));
    }

    [Fact]
    public void TheUpdateDialogueShowsOnlyForAnOlderSaveAndTheRunIsThenDropped()
    {
        ProfileManager.Instance.SetPlayerProfile(0);
        // Version 0 marks the profile as older. The update dialogue should hold the game in the
        // profile state.
        ProfileManager.Instance.Profile.Version = 0;
        ProfileManager.Instance.Profile.SaveData = new SaveData();
        m_game.SetActiveGameState<GameState_Profile>();
        Host.Run(3);
        // After three frames the dialogue is still waiting, so the state has not changed.
        Assert.IsType<GameState_Profile>(m_game.ActiveGameState);
        Scene.Press(InputControlType.Action1);
        Host.Run(10);
        // Confirming the dialogue drops the saved run and goes to the intro. CheckForUpdate then
        // reports nothing left to update.
        Assert.Null(ProfileManager.Instance.Profile.SaveData);
        Assert.IsType<GameState_Intro>(m_game.ActiveGameState);
        Assert.False(ProfileManager.Instance.CheckForUpdate());
    }

    [Fact]
    public void StartRoutesASavedRunToTheMapAChallengeToItsMapPendingTokensToTheUnlockAndElseToAttract()
    {
        ProfileManager profiles = ProfileManager.Instance;
        profiles.SetPlayerProfile(0);
        // With a saved run present, Start goes to the map and restores its values into the Player;
        // the Gold of 7 is checked.
        profiles.Profile.SaveData = new SaveData { Gold = 7, Health = 5f };
        m_game.SetActiveGameState<GameState_Start>();
        Host.Run(3);
        Assert.IsType<GameState_Map>(m_game.ActiveGameState);
        Assert.Equal(7, Player.Instance.Gold.Get());

        profiles.Profile.SaveData = null;
        // The save data is gone and a challenge is recorded, so the profile is no longer a first
        // run. Start falls through to attract.
        profiles.Profile.ChallengeData.Add(new ChallengeData { Id = "FirstChallenge" });
        Assert.False(GameState_Start.IsFirstRun(profiles.Profile));
        m_game.SetActiveGameState<GameState_Start>();
        Host.Run(3);
        Assert.IsType<GameState_Attract>(m_game.ActiveGameState);

        // The challenge data is still present. A pending token now takes the game to the unlock
        // state instead of attract.
        TokenManager.Instance.PendingChallengeTokens.Add(ScriptableObject.CreateInstance<Token>());
        m_game.SetActiveGameState<GameState_Start>();
        Host.Run(3);
        Assert.IsType<GameState_TokenUnlock>(m_game.ActiveGameState);

        // The token is still pending. A live Challenge object in the scene sends Start to the
        // challenge map, ahead of the unlock state.
        Scene.Build("Challenge", a_object => a_object.AddComponent<Challenge>());
        m_game.SetActiveGameState<GameState_Start>();
        Host.Run(3);
        Assert.IsType<GameState_ChallengeMap>(m_game.ActiveGameState);
    }

    [Fact]
    public void TokenUnlockClaimsThePendingTokensAndEndsOnTheChallengeMap()
    {
        // The unlock sequence needs a card camera in the scene.
        Scene.AddCardCamera();
        Token token = ScriptableObject.CreateInstance<Token>();
        TokenManager.Instance.PendingChallengeTokens.Add(token);

        m_game.SetActiveGameState<GameState_TokenUnlock>();
        // The unlock is still running after five frames. Sixty more let it finish.
        Host.Run(5);
        Assert.IsType<GameState_TokenUnlock>(m_game.ActiveGameState);
        Host.Run(60);

        Assert.IsType<GameState_ChallengeMap>(m_game.ActiveGameState);
        // Finishing claims every pending token, leaves the challenge map as the active state and
        // takes the token menu off the stack.
        Assert.False(TokenManager.Instance.AnyPendingActivations);
        Assert.False(MenuManager.Instance.StackContains(m_tokenMenu));
    }
}
