/*
 * Builds a playable scene entirely in code and then drives it from standard input. Nearly every
 * object is created inactive. Its components' private fields are then filled through Host.Set by
 * field name, and only after that is the object activated, so each component wakes with its
 * references already in place. Builders look up singletons made by earlier builders (MenuManager,
 * UI2D, UI3D, Game), so the order of the Build calls in Main matters. Prefabs hang under an
 * inactive root and never wake themselves. Once the start-screen state is entered, each input line
 * becomes frames, one control press or one chat post.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds what the boot scene holds, then runs the loop, driven
/// a line at a time by standard input: a number runs that many frames, a control's name is one
/// press (a frame with that control held on the input device, then a frame with it released), and "chat viewer: text" posts a viewer's line to
/// the Twitch chat service and runs one frame. At the end of input it runs 600 more frames and exits.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the prefabs, out of the scene.
    /// </summary>
    private static readonly Transform s_prefabs = Add("Prefabs", null, null, false).transform;

    public static void Main()
    {
        // The same device object is kept for the whole run, because each control press below
        // writes its state straight into this device's controls.
        InputDevice device = new InputDevice(InputDeviceClass.Controller, InputDeviceStyle.Xbox);
        // The device is attached before any game object exists, so it is already present when the
        // managers built below first run.
        InControl.InputManager.AttachDevice(device);

        // Order matters here. BuildEnd and BuildBoot read MenuManager.Instance from BuildManagers,
        // BuildMap reads UI3D.Instance from BuildUI and Game.Instance from BuildGame, and
        // BuildDeckBuilder reads UI2D.Instance.
        BuildManagers();
        BuildUI();
        BuildTable();
        BuildCombat();
        BuildGame();
        BuildMap();
        BuildBoot();
        BuildDeckBuilder();
        // GameState_StartScreen exists only after BuildBoot, so this call has to come after every
        // builder.
        Game.Instance.SetActiveGameState<GameState_StartScreen>();

        string line;
        // ReadLine returns null at the end of input, which ends the loop. A blank line is trimmed
        // to length zero and matches no branch, so it is ignored.
        while ((line = Console.ReadLine()) != null)
        {
            // Trimming lets "  12 " count as 12 frames and lets a control name carry surrounding
            // spaces.
            line = line.Trim();
            int frames;
            InputControlType control;
            // Numbers are tried before control names. Enum.TryParse would also accept a numeric
            // string, so without this order "3" would be taken as a control value instead of three
            // frames.
            if (int.TryParse(line, out frames))
            {
                Host.Run(frames);
            }
            else if (Enum.TryParse(line, out control))
            {
                // Each control press spans two frames: one with the control held, one with it
                // released. A handler that waits for a release therefore sees the press end within
                // that same input line.
                device.GetControl(control).UpdateWithState(true);
                Host.Frame();
                device.GetControl(control).UpdateWithState(false);
                Host.Frame();
            }
            else if (line.StartsWith("chat ") && line.Contains(":"))
            {
                // "chat " contains no colon, so the first colon is at index 5 or later and colon -
                // 5 is never negative. Example: for "chat viewer: hi there", the colon is at 11,
                // the name is Substring(5, 6) = "viewer" and the text is "hi there". Only the
                // first colon splits the line, so the text may hold more colons.
                int colon = line.IndexOf(':');
                // "chat : hi" posts with an empty name, because the substring before the colon
                // trims to "".
                TwitchChatService.Post(line.Substring(5, colon - 5).Trim(), line.Substring(colon + 1).Trim());
                Host.Frame();
            }
            else if (line.Length > 0)
            {
                // Reached for any non-blank line that is not a number, not an exact
                // InputControlType name (this overload is case-sensitive) and not a chat line.
                Debug.LogWarning("No control is named " + line);
            }
        }
        // These 600 frames run after input ends, so actions started by the last lines can finish
        // before the timing is logged.
        Host.Run(600);
        // Time.realtimeSinceStartup counts wall-clock seconds since start, which includes the time
        // spent building.
        Debug.Log("Ran " + Time.realtimeSinceStartup + " s of game.");
    }

    /// <summary>
    /// An object, woken once a_setUp has set its fields as the scene would.
    /// </summary>
    private static GameObject Add(string a_name, Transform a_parent, Action<GameObject> a_setUp = null, bool a_active = true)
    {
        // A new GameObject starts active, so it is switched off at once, before anything else
        // happens.
        GameObject gameObject = new GameObject(a_name);
        // While inactive, components added in a_setUp do not receive Awake or OnEnable. Their
        // fields can therefore be set first, as a loaded scene would already have them.
        gameObject.SetActive(false);
        // Parenting happens while the object is still inactive. Under an inactive parent, such as
        // the prefab root, the object stays asleep even after SetActive(true) below.
        gameObject.transform.parent = a_parent;
        if (a_setUp != null)
        {
            // a_setUp may add children through Add again. Those children wake with their own
            // SetActive only if this object is active in the hierarchy, otherwise when this object
            // is activated.
            a_setUp(gameObject);
        }
        // This is the single point where the object and its new components wake, provided every
        // parent is active. Passing false leaves the object dormant for a menu or manager to show
        // later.
        gameObject.SetActive(a_active);
        return gameObject;
    }

    /// <summary>
    /// Typed form of Add. It adds one component of type T, lets a_setUp fill that component's
    /// fields while the object is still inactive, and returns the component instead of the
    /// GameObject.
    /// </summary>
    private static T Add<T>(string a_name, Transform a_parent, Action<T> a_setUp = null, bool a_active = true) where T : Component
    {
        // The closure below sets this variable. Add invokes its callback before returning, so the
        // variable is assigned by the time it is returned.
        T component = null;
        Add(a_name, a_parent, a_object =>
        {
            // T is added first, so a_setUp can add further components to the same object that
            // refer to it.
            component = a_object.AddComponent<T>();
            if (a_setUp != null)
            {
                a_setUp(component);
            }
        }, a_active);
        // The component is returned after its object has been activated (or left inactive when
        // a_active is false).
        return component;
    }

    /// <summary>
    /// A singleton manager of each type, each on an object of its own named after it.
    /// </summary>
    private static void AddManagers(params Type[] a_managers)
    {
        // Each type becomes its own root object, active and named by Type.Name, which has no
        // namespace. For example, the environment state manager's object is named
        // "EnvironmentStateManager".
        foreach (Type manager in a_managers)
        {
            // The non-generic AddComponent(Type) is used because the types arrive only at run
            // time. No fields are set, so these managers wake with their defaults.
            Add(manager.Name, null, a_object => a_object.AddComponent(manager));
        }
    }

    /// <summary>
    /// UILocalize goes on the same object as the label it drives. Only the UILabel is returned,
    /// because callers store the label in a field.
    /// </summary>
    private static UILabel AddLabel(GameObject a_gameObject)
    {
        a_gameObject.AddComponent<UILocalize>();
        return a_gameObject.AddComponent<UILabel>();
    }

    /// <summary>
    /// A hidden menu with a selectable group, which takes the selection while it is shown.
    /// </summary>
    private static T AddMenu<T>(string a_name, Transform a_parent, bool a_pausesGame = false) where T : Menu
    {
        // The final false keeps every menu inactive after setup, so its children stay asleep until
        // the menu is shown.
        return Add<T>(a_name, a_parent, a_menu =>
        {
            // m_pausesGame defaults to false. The pause menu, the dialogues and the settings pages
            // pass true.
            Host.Set(a_menu, "m_pausesGame", a_pausesGame);
            // The group is created here, on the menu's own object, so later code can add
            // selectables to it through SelectableGroup or GetComponent<UISelectableGroup>().
            Host.Set(a_menu, "m_group", a_menu.gameObject.AddComponent<UISelectableGroup>());
        }, false);
    }

    /// <summary>
    /// A button in the menu's group, below a_above, that moves the pause menu to a_state.
    /// </summary>
    private static PauseMenuButton AddButton(string a_name, Menu a_menu, PauseMenuManager.State.StateName a_state, UISelectable a_above)
    {
        // The button is parented under the menu itself, so it sleeps and wakes along with the
        // menu.
        return Add<PauseMenuButton>(a_name, a_menu.transform, a_button =>
        {
            // The UISelectable shares the button's object. Callers fetch it with
            // GetComponent<UISelectable>() to chain the next button below this one.
            UISelectable selectable = a_button.gameObject.AddComponent<UISelectable>();
            a_menu.SelectableGroup.Add(selectable);
            Host.Set(a_button, "m_state", a_state);
            // A null a_above makes this the top item. Otherwise the two links are set in both
            // directions, so moving down and then up returns to the same item.
            if (a_above != null)
            {
                a_above.selectOnDown = selectable;
                selectable.selectOnUp = a_above;
            }
        });
    }

    /// <summary>
    /// A dialogue prefab with one option, which closes it.
    /// </summary>
    private static Dialogue AddDialogue(string a_name, Transform a_parent)
    {
        // true: each dialogue pauses the game while it is shown.
        Dialogue dialogue = AddMenu<Dialogue>(a_name, a_parent, true);
        // Dialogue priority is set on each dialogue built here, including those from the
        // two-argument AddDialogue overload.
        Host.Set(dialogue, "m_priority", MenuManager.StackPriority.Dialogue);
        // The OK option is the dialogue's only child at this point, so the numbered AddDialogue
        // overload finds it as the first UISelectable.
        UISelectable ok = Add<UISelectable>("OK", dialogue.transform);
        dialogue.SelectableGroup.Add(ok);
        // m_options holds just OK here. The numbered overload replaces this array with the full
        // list.
        Host.Set(dialogue, "m_options", new[] { ok });
        return dialogue;
    }

    /// <summary>
    /// Builds the root managers. MenuManager also owns the dialogue root, load spinner and map menu
    /// as children, so they exist before any menu is pushed.
    /// </summary>
    private static void BuildManagers()
    {
        // Each of these root managers wakes with default fields. Only MenuManager and
        // ControllerPresenceDetect get fields set here.
        Add<LanguageManager>("LanguageManager", null);
        Add<ProfileManager>("ProfileManager", null);
        Add<UIManager>("UIManager", null);
        Add<UIInputManager>("UIInputManager", null);
        Add<Fentera.InputManager>("InputManager", null);
        // The MenuManager's children are set while it is inactive, so it wakes with all three
        // references.
        Add<MenuManager>("MenuManager", null, a_manager =>
        {
            // Add without a component returns a GameObject, so .transform is needed to match the
            // Transform field.
            Host.Set(a_manager, "m_dialogueRoot", Add("Dialogues", a_manager.transform).transform);
            Host.Set(a_manager, "m_loadSpinner", Add<Transition>("LoadSpinner", a_manager.transform));
            Host.Set(a_manager, "m_mapMenu", AddMenu<Menu>("MapMenu", a_manager.transform));
        });
        // The no-controller dialogue is parented under the detector rather than the prefab root.
        // Because AddMenu leaves it inactive, it still does not wake.
        Add<ControllerPresenceDetect>("ControllerPresenceDetect", null, a_detect => Host.Set(a_detect, "m_dialoguePrefab", AddDialogue("NoControllerDialogue", a_detect.transform)));
    }

    /// <summary>
    /// Builds the 2D and 3D UI roots, each with its own camera, plus the subtitle, fades and card
    /// zoom hung on the 3D root.
    /// </summary>
    private static void BuildUI()
    {
        // The Subtitle is created first so UI2D can be given the reference during its own setup.
        Subtitle subtitle = Add<Subtitle>("Subtitle", null);
        Add<UI2D>("UI2D", null, a_ui =>
        {
            a_ui.gameObject.AddComponent<UIRoot>();
            // The Camera and UICamera share one object. The field gets the UICamera added on the
            // Camera's object.
            Host.Set(a_ui, "m_uiCamera", Add<Camera>("Camera2D", a_ui.transform).gameObject.AddComponent<UICamera>());
            Host.Set(a_ui, "m_subtitle", subtitle);
            Host.Set(a_ui, "m_revealMapLayoutSlots", a_ui.gameObject.AddComponent<RevealMapLayoutSlots>());
        });
        Add<UI3D>("UI3D", null, a_ui =>
        {
            a_ui.gameObject.AddComponent<UIRoot>();
            // The 3D camera sits under a separate rig. BuildMap later parents the card camera to
            // this rig through UI3D.Instance.UICamera.transform.parent.
            Transform rig = Add("CameraRig", a_ui.transform).transform;
            Host.Set(a_ui, "m_uiCamera", Add<Camera>("Camera3D", rig).gameObject.AddComponent<UICamera>());
            // Each field name also gives the object name, minus the "m_" prefix. For example,
            // "m_darkenStrip" gives an object named "darkenStrip".
            foreach (string fade in new[] { "m_blackFade", "m_darken", "m_darkenStrip" })
            {
                // Each fade is a TransitionCounter whose Transition sits on the same object. The
                // Transition is set into the counter before the counter wakes.
                Host.Set(a_ui, fade, Add<TransitionCounter>(fade.Substring(2), a_ui.transform, a_counter => Host.Set(a_counter, "m_transition", a_counter.gameObject.AddComponent<Transition>())));
            }
            Host.Set(a_ui, "m_cardZoom", Add<CardZoom>("CardZoom", a_ui.transform));
        });
    }

    /// <summary>
    /// The card table: its decks and containers, the managers of the cards' tokens, shards and
    /// equipment counts, and the trial bosses' manager.
    /// </summary>
    private static void BuildTable()
    {
        // These four root managers get no fields and wake with their defaults.
        Add<PoolManager>("PoolManager", null);
        Add<TokenManager>("TokenManager", null);
        Add<ShardManager>("ShardManager", null);
        Add<EquipmentStats>("EquipmentStats", null);
        // The faction configs are given an empty array, so the trial boss manager has no
        // per-faction bosses.
        Add<TrialBossManager>("TrialBossManager", null, a_manager => Host.Set(a_manager, "m_factionConfigs", new TrialFactionBossConfig[0]));
        Add<CardTable>("CardTable", null, a_table =>
        {
            Host.Set(a_table, "m_prop", a_table.gameObject.AddComponent<AnimatedProp>());
            Host.Set(a_table, "m_pendulum", Add<Pendulum>("Pendulum", a_table.transform));
            Host.Set(a_table, "m_diceGame", Add<DiceGame>("DiceGame", a_table.transform));
        });
        Add<DeckManager>("DeckManager", null, a_decks =>
        {
            Host.Set(a_decks, "m_offscreenContainer", Add<CardContainer>("Offscreen", a_decks.transform));
            Host.Set(a_decks, "m_discardContainer", Add<CardContainer>("Discard", a_decks.transform));
            Host.Set(a_decks, "m_encounterContainer", Add<CardContainer>("Encounter", a_decks.transform));
            Host.Set(a_decks, "m_mapDeck", Add<CardContainer>("MapDeck", a_decks.transform));
            // The wheel container is the CardContainer added to the WheelOfFortune's own object,
            // not to a separate child.
            Host.Set(a_decks, "m_wheelSpinContainer", Add<WheelOfFortune>("Wheel", a_decks.transform).gameObject.AddComponent<CardContainer>());
            Host.Set(a_decks, "m_trialBossDeck", Add<CardContainer>("TrialBossDeck", a_decks.transform));
            List<DeckManager.DefaultContainer> decks = new List<DeckManager.DefaultContainer>();
            // Enum.GetValues yields one default container per CardType value. Adding a value to
            // CardType adds a deck here with no further change.
            foreach (CardType type in Enum.GetValues(typeof(CardType)))
            {
                // Objects are named from the enum value. For example, CardType.Encounter gives
                // "EncounterDeck".
                decks.Add(new DeckManager.DefaultContainer { Type = type, Container = Add<CardContainer>(type + "Deck", a_decks.transform) });
            }
            Host.Set(a_decks, "m_defaultContainers", decks);
        });
    }

    /// <summary>
    /// A level's combat: the creatures that can be targeted, its stats, and the AI's rings, radii and
    /// timers.
    /// </summary>
    private static void BuildCombat()
    {
        // Root managers for the combat and its stats, built with default fields.
        Add<CombatManager>("CombatManager", null);
        Add<CombatStats>("CombatStats", null);
        Add<AIManager>("AIManager", null, a_manager =>
        {
            // The normal AI data is a default-constructed AIManagerData. The faction list below is
            // empty.
            Host.Set(a_manager, "m_normalAIData", new AIManager.AIManagerData());
            Host.Set(a_manager, "m_factionAIData", new AIManager.FactionRadius[0]);
            // Only one timer, with the id "attack", is configured.
            Host.Set(a_manager, "m_timers", new[] { new AITimer { id = "attack" } });
        });
    }

    /// <summary>
    /// Builds the play and pause menus and the Game object with the level play and pause states. It
    /// then calls the pause-menu pages, the Twitch setup and the end-of-level parts, which all hang
    /// off these menus and the Game.
    /// </summary>
    private static void BuildGame()
    {
        // A plain, active root object named "Menus". Its child menus stay inactive through
        // AddMenu.
        Transform menus = Add("Menus", null).transform;
        Menu playMenu = AddMenu<Menu>("PlayMenu", menus);
        Add<UISubtitle>("SubtitlePanel", playMenu.transform, a_panel =>
        {
            Transition transition = a_panel.gameObject.AddComponent<Transition>();
            Host.Set(transition, "m_auto", true);
            Host.Set(a_panel, "m_transition", transition);
            Host.Set(a_panel, "m_label", a_panel.gameObject.AddComponent<UILabel>());
        });
        // true: the pause menu pauses the game while it is shown.
        Menu pauseMenu = AddMenu<Menu>("PauseMenu", menus, true);
        Add<SubtitleToggle>("Subtitles", pauseMenu.transform, a_toggle =>
        {
            UISelectable selectable = a_toggle.gameObject.AddComponent<UISelectable>();
            // The Subtitles toggle is the first UISelectable in the pause menu.
            // BuildPauseMenuPages finds it with GetComponentInChildren and chains the page buttons
            // below it.
            pauseMenu.GetComponent<UISelectableGroup>().Add(selectable);
            Host.Set(a_toggle, "m_label", AddLabel(a_toggle.gameObject));
            Host.Set(a_toggle, "m_onString", new StringLink { Key = "setting_on" });
            Host.Set(a_toggle, "m_offString", new StringLink { Key = "setting_off" });
        });
        // Called before BuildTwitch so the three page buttons exist. BuildTwitch places its button
        // below the last selectable it finds.
        BuildPauseMenuPages(pauseMenu, menus);
        // After this call the pause menu's items run, top to bottom: Subtitles, Controls,
        // Controller, Credits, Twitch.
        BuildTwitch(pauseMenu);

        // The Game object is created after its menus so its states can receive them. Every
        // GameState object built later is parented under it.
        Transform game = Add<Game>("Game", null).transform;
        Add<GameState_Level_Play>("GameState_Level_Play", game, a_state => Host.Set(a_state, "m_playMenu", playMenu));
        Add<GameState_Level_Pause>("GameState_Level_Pause", game, a_state => Host.Set(a_state, "m_pauseMenu", pauseMenu));
        BuildEnd(playMenu, menus, game);
    }

    /// <summary>
    /// The end of a level and of a run: the managers that put the table back, the end-run menus and
    /// the score menu, and the states that show them.
    /// </summary>
    private static void BuildEnd(Menu a_playMenu, Transform a_menus, Transform a_game)
    {
        // Three managers, each on its own root object and built with defaults.
        AddManagers(typeof(LevelManager), typeof(EncounterMusicManager), typeof(Fentera.EnvironmentalStates.EnvironmentStateManager));
        Add<Dealer>("Dealer", null, a_dealer => Host.Set(a_dealer, "m_prop", a_dealer.gameObject.AddComponent<AnimatedProp>()));
        // The caravan-off lighting preset holds a single LightGroup, created as a child of the
        // lighting manager.
        Add<LightingManager>("LightingManager", null, a_lights => Host.Set(a_lights, "m_caravanOff", new LightingManager.Preset { Lights = Add<LightGroup>("CaravanLights", a_lights.transform) }));
        Menu scoreMenu = AddMenu<Menu>("ScoreMenu", a_menus);
        Add<UIScoreDisplay>("Scores", scoreMenu.transform, a_scores =>
        {
            Host.Set(a_scores, "m_scoreLabel", AddLabel(Add("Score", a_scores.transform)));
            Host.Set(a_scores, "m_highScoreLabel", AddLabel(Add("HighScore", a_scores.transform)));
            Host.Set(a_scores, "m_background", Add("Background", a_scores.transform));
            // The field name, minus "m_", names the button: "restart" and "continue". Both also
            // join the score menu's group so they can be navigated.
            foreach (string field in new[] { "m_restart", "m_continue" })
            {
                UISelectable button = Add<UISelectable>(field.Substring(2), a_scores.transform);
                scoreMenu.SelectableGroup.Add(button);
                Host.Set(a_scores, field, button);
            }
        });
        // Requires MenuManager.Instance, which BuildManagers created earlier.
        Host.Set(MenuManager.Instance, "m_scoreMenu", scoreMenu);
        // The keys are the EndRunMenu field names shared by both states below, so each entry can
        // be set by its own key.
        Dictionary<string, EndRunMenu> endMenus = new Dictionary<string, EndRunMenu>();
        foreach (string field in new[] { "m_deathWoundsMenu", "m_deathStarvationMenu", "m_forfeitMenu", "m_challengeFailMenu" })
        {
            // Object names drop the "m_" prefix. For example, "m_forfeitMenu" gives "forfeitMenu".
            endMenus[field] = AddMenu<EndRunMenu>(field.Substring(2), a_menus);
        }
        Add<GameState_Level_Out>("GameState_Level_Out", a_game, a_state =>
        {
            Host.Set(a_state, "m_defaultMenu", a_playMenu);
            // This state receives two of the four end menus, the wounds menu and the forfeit menu,
            // looked up by their keys.
            Host.Set(a_state, "m_deathWoundsMenu", endMenus["m_deathWoundsMenu"]);
            Host.Set(a_state, "m_forfeitMenu", endMenus["m_forfeitMenu"]);
            Host.Set(a_state, "m_cardTableAudioListener", a_state.gameObject.AddComponent<AudioListener>());
        });
        Add<GameState_Post>("GameState_Post", a_game, a_state =>
        {
            Host.Set(a_state, "m_defaultMenu", a_playMenu);
            // The post state receives all four menus, each by its dictionary key.
            foreach (KeyValuePair<string, EndRunMenu> menu in endMenus)
            {
                Host.Set(a_state, menu.Key, menu.Value);
            }
            // Both transitions are children of the post state's object and wake together with it.
            Host.Set(a_state, "m_blackBackgroundTransition", Add<Transition>("BlackBackground", a_state.transform));
            Host.Set(a_state, "m_bleedTransition", Add<Transition>("Bleed", a_state.transform));
            Host.Set(a_state, "m_challengeRewardMusic", ScriptableObject.CreateInstance<MusicSet>());
            Host.Set(a_state, "m_cardTableDiscard", a_state.gameObject.AddComponent<CardTableDiscard>());
        });
    }

    /// <summary>
    /// The pages that the pause menu's buttons push: the controls, the controller settings and the
    /// credits, each with a button back.
    /// </summary>
    private static void BuildPauseMenuPages(Menu a_pauseMenu, Transform a_menus)
    {
        // The pages manager hangs under the pause menu and registers itself on MenuManager. It
        // therefore stays asleep until the pause menu is first shown.
        PauseMenuManager pages = Add<PauseMenuManager>("PauseMenuManager", a_pauseMenu.transform);
        Host.Set(MenuManager.Instance, "m_pauseMenuManager", pages);
        // true lets the search reach the inactive pause menu's children. It finds the Subtitles
        // toggle, which becomes the item above the first page button.
        UISelectable above = a_pauseMenu.GetComponentInChildren<UISelectable>(true);
        // The three buttons are added in this order, each chained below the previous one. Each
        // button is named after its page and moves the pause menu to that page.
        foreach (PauseMenuManager.State.StateName page in new[] { PauseMenuManager.State.StateName.Controls, PauseMenuManager.State.StateName.Controller, PauseMenuManager.State.StateName.Credits })
        {
            above = AddButton(page.ToString(), a_pauseMenu, page, above).GetComponent<UISelectable>();
        }

        // The controller settings page. Its Vibration button targets the Controller state, so
        // selecting it keeps the player on this page.
        ControllerScreen controller = AddMenu<ControllerScreen>("ControllerScreen", a_menus, true);
        PauseMenuButton vibration = AddButton("Vibration", controller, PauseMenuManager.State.StateName.Controller, null);
        AddButton("Back", controller, PauseMenuManager.State.StateName.Pause, vibration.GetComponent<UISelectable>());
        Host.Set(controller, "m_vibrationItem", vibration);
        Host.Set(controller, "m_vibrationLabel", AddLabel(vibration.gameObject));
        Host.Set(controller, "m_vibrationEnabledString", new StringLink { Key = "setting_on" });
        Host.Set(controller, "m_vibrationDisabledString", new StringLink { Key = "setting_off" });
        // The one panel binding matches the Controller-class Xbox-style device that Main attaches.
        Host.Set(controller, "m_panelBindings", new[] { new ControllerScreen.PanelBinding { Class = InputDeviceClass.Controller, Style = new[] { InputDeviceStyle.Xbox }, Panel = Add("XboxPanel", controller.transform) } });

        ControlsScreen controls = AddMenu<ControlsScreen>("ControlsScreen", a_menus, true);
        // The binding row prefab lives under the prefab root and stays dormant. The grids receive
        // it as the element they instantiate.
        ControlBindElement row = Add<ControlBindElement>("BindingRow", s_prefabs, a_row =>
        {
            Host.Set(a_row, "m_nameLabel", AddLabel(a_row.gameObject));
            UISelectable field = Add<UISelectable>("Binding", a_row.transform);
            Host.Set(a_row, "m_bindingFields", new[] { new ControlBindElement.BindingField { Selectable = field, Label = field.gameObject.AddComponent<UILabel>() } });
        });
        // Two grids, for the categories with values 0 and 1.
        ControlsBindingsGrid[] grids = new ControlsBindingsGrid[2];
        for (int i = 0; i < grids.Length; ++i)
        {
            // The callback runs inside Add before the loop advances, so i here is the current 0 or
            // 1. Deferring this callback would make it see i == 2.
            grids[i] = Add<ControlsBindingsGrid>(((ControlsBindingsGrid.BindingCategory)i).ToString(), controls.transform, a_grid =>
            {
                Host.Set(a_grid, "m_category", (ControlsBindingsGrid.BindingCategory)i);
                Host.Set(a_grid, "m_grid", a_grid.gameObject.AddComponent<UIGrid>());
                // Each grid's own group is nested in the controls page's group, so navigation can
                // move between the grids.
                controls.SelectableGroup.Groups.Add(a_grid.gameObject.AddComponent<UISelectableGroup>());
                Host.Set(a_grid, "m_bindElementPrefab", row);
            });
        }
        PauseMenuButton defaults = AddButton("Defaults", controls, PauseMenuManager.State.StateName.Controls, null);
        // The Back button's default move to the Pause state is replaced by the controls page's own
        // OnBack.
        AddButton("Back", controls, PauseMenuManager.State.StateName.Pause, defaults.GetComponent<UISelectable>()).OverrideOnClick = a_button => controls.OnBack();
        // Links the second grid and the page's group vertically in both directions. This is what
        // makes Defaults and Back reachable from the bottom grid.
        grids[1].SelectableGroup.selectOnDown = controls.SelectableGroup;
        controls.SelectableGroup.selectOnUp = grids[1].SelectableGroup;
        Host.Set(controls, "m_bindingsGrids", grids);
        Host.Set(controls, "m_defaultsItem", defaults);
        Host.Set(controls, "m_controllerScreen", controller);
        // The invalid-binding dialogue is a dormant prefab under the prefab root. The controls
        // page is given it to show.
        Host.Set(controls, "m_invalidDialoguePrefab", AddDialogue("InvalidBindingDialogue", s_prefabs));

        // The credits page pauses the game while shown. Back returns to the Pause state.
        Menu credits = AddMenu<Menu>("CreditsMenu", a_menus, true);
        PauseMenuButton back = AddButton("Back", credits, PauseMenuManager.State.StateName.Pause, null);
        UIPanel view = Add<UIPanel>("View", credits.transform, a_panel =>
        {
            // An NGUI clip region, 1920 wide and 100 high, centred on the panel at (0, 0). The
            // names scroll through it.
            a_panel.baseClipRegion = new Vector4(0f, 0f, 1920f, 100f);
            a_panel.gameObject.AddComponent<UIScrollView>();
        });
        CreditsList names = Add<CreditsList>("Names", view.transform, a_list =>
        {
            foreach (string name in new[] { "Design", "Programming", "Art", "Music", "Thanks for playing" })
            {
                // Each label's text is set to its own object name.
                Host.Set(Add<UILabel>(name, a_list.transform), "m_text", name);
            }
        });
        // Credits is added directly to the inactive credits menu, so it wakes with its lists when
        // the menu is shown. The next line fetches it again to set its clipping panel.
        Host.Set(credits.gameObject.AddComponent<Credits>(), "m_creditsLists", new[] { names });
        Host.Set(credits.GetComponent<Credits>(), "m_clippingPanel", view);
        CreditsControls scrolling = credits.gameObject.AddComponent<CreditsControls>();
        Host.Set(scrolling, "m_selectable", back.GetComponent<UISelectable>());
        Host.Set(scrolling, "m_scrollView", view.GetComponent<UIScrollView>());
        // Scroll timing values set for the credits controls: a 2 delay, a 1 auto-scroll speed and
        // a 4 manual scroll speed.
        Host.Set(scrolling, "m_autoScrollDelay", 2f);
        Host.Set(scrolling, "m_autoScrollSpeed", 1f);
        Host.Set(scrolling, "m_scrollSpeed", 4f);

        // Maps each page name to the menu built for it. The pause menu's buttons move to these
        // names.
        Host.Set(pages, "m_states", new[]
        {
            new PauseMenuManager.State { Name = PauseMenuManager.State.StateName.Controls, Menu = controls },
            new PauseMenuManager.State { Name = PauseMenuManager.State.StateName.Controller, Menu = controller },
            new PauseMenuManager.State { Name = PauseMenuManager.State.StateName.Credits, Menu = credits },
        });
    }

    /// <summary>
    /// The Twitch chat's manager with its gift options, and its settings dialog, which the pause
    /// menu's last button opens: each part of the dialog below the one before.
    /// </summary>
    private static void BuildTwitch(Menu a_pauseMenu)
    {
        // The settings dialog is a dormant prefab under the prefab root. It is handed to the
        // Twitch manager below.
        UITwitchConfig config = AddMenu<UITwitchConfig>("TwitchConfig", s_prefabs);
        Host.Set(config, "m_priority", MenuManager.StackPriority.Dialogue);
        // The dialog's group field is pointed at the group that AddMenu created on the same
        // object.
        Host.Set(config, "m_selectableGroup", config.SelectableGroup);
        UISelectable above = null;
        // Fields are listed top to bottom. Each part is linked below the previous one, and its
        // object name is the field name minus "m_".
        foreach (string field in new[] { "m_usernameInput", "m_oauthInput", "m_oauthLink", "m_connect", "m_encounterVoting", "m_chanceVoting", "m_giftVoting", "m_adventureVoting", "m_bossNaming", "m_ok" })
        {
            UISelectable part = Add<UISelectable>(field.Substring(2), config.transform);
            // Every part joins the dialog's group, so all ten can be navigated.
            config.GetComponent<UISelectableGroup>().Add(part);
            // The first part, usernameInput, has nothing above it. Each later part links up to the
            // part before it.
            if (above != null)
            {
                above.selectOnDown = part;
                part.selectOnUp = above;
            }
            above = part;
            if (field.EndsWith("Input"))
            {
                // The two "Input" parts also get a LabelInput, whose label sits on the same
                // object.
                Host.Set(part.gameObject.AddComponent<LabelInput>(), "m_label", part.gameObject.AddComponent<UILabel>());
            }
            // Input fields store the LabelInput and the others store the selectable. The cast to
            // object gives the conditional a single type.
            Host.Set(config, field, field.EndsWith("Input") ? (object)part.GetComponent<LabelInput>() : part);
            // Connect, the four voting toggles and boss naming each get a check sprite. For
            // example, "m_connect" sets "m_connectCheckSprite".
            if (field == "m_connect" || field.EndsWith("Voting") || field.EndsWith("Naming"))
            {
                Host.Set(config, field + "CheckSprite", Add<UISprite>("Check", part.transform));
            }
        }
        // Sets "m_connectDisconnectedSprite", "m_connectConnectingSprite" and
        // "m_connectConnectedSprite", one sprite per connection state.
        foreach (string state in new[] { "Disconnected", "Connecting", "Connected" })
        {
            Host.Set(config, "m_connect" + state + "Sprite", Add<UISprite>(state, config.transform));
        }
        // The gift handler shares the Twitch manager's object and is set into the manager before
        // the manager wakes.
        Add<TwitchManager>("TwitchManager", null, a_manager =>
        {
            TwitchGiftHandler gifts = a_manager.gameObject.AddComponent<TwitchGiftHandler>();
            // Each option pairs a keyword with an amount and a command word. Food's amount is
            // negative (-2), unlike the others.
            Host.Set(gifts, "m_options", new[]
            {
                new TwitchGiftHandler.Option { Keyword = Keyword.Health, Amount = 3, Command = "heal" },
                new TwitchGiftHandler.Option { Keyword = Keyword.Gold, Amount = 5, Command = "gold" },
                new TwitchGiftHandler.Option { Keyword = Keyword.Food, Amount = -2, Command = "fast" },
            });
            Host.Set(a_manager, "m_giftHandler", gifts);
            Host.Set(a_manager, "m_configUIPrefab", config);
        });
        UISelectable[] items = a_pauseMenu.GetComponentsInChildren<UISelectable>(true);
        // The last selectable found is Credits, so the Twitch button goes below it. The Subtitles
        // toggle guarantees the array is not empty. Its click shows the settings dialog instead of
        // changing state.
        AddButton("Twitch", a_pauseMenu, PauseMenuManager.State.StateName.Pause, items[items.Length - 1]).OverrideOnClick = a_button => UITwitchConfig.Show();
    }

    /// <summary>
    /// A viewpoint at a_position, its camera 4 back from it.
    /// </summary>
    private static FixedCamera AddViewpoint(string a_name, Vector3 a_position)
    {
        // The camera child is created while the viewpoint is at the origin. It keeps its place
        // relative to the viewpoint, so it moves along when the viewpoint is positioned.
        FixedCamera viewpoint = Add<FixedCamera>(a_name, null, a_camera => Host.Set(a_camera, "m_camera", Add<Camera>(a_name + "Camera", a_camera.transform)));
        // The position is set after Add returns, so each component on the viewpoint wakes at the
        // origin.
        viewpoint.transform.position = a_position;
        return viewpoint;
    }

    /// <summary>
    /// The map of a run: the card camera and its viewpoints, the dungeon's layout (a 3 by 2 grid
    /// entered at its lower left, with a cave on each other slot) and the managers that deal it, the
    /// map with the player's counter, and the map state with its skip button.
    /// </summary>
    private static void BuildMap()
    {
        // The start viewpoint is at (0, 10, 0) and the map viewpoint at (1, 5, 1).
        FixedCamera start = AddViewpoint("StartViewpoint", new Vector3(0f, 10f, 0f));
        FixedCamera mapView = AddViewpoint("MapViewpoint", new Vector3(1f, 5f, 1f));
        // The card camera goes on the 3D UI's camera rig. This needs BuildUI to have run.
        Add<CardCamera>("CardCamera", UI3D.Instance.UICamera.transform.parent, a_camera =>
        {
            Host.Set(a_camera, "m_startCamera", start);
            Host.Set(a_camera, "m_mapCamera", mapView);
            Host.Set(a_camera, "m_revealCamera", Add<FixedMovementCamera>("RevealViewpoint", null, a_reveal => Host.Set(a_reveal, "m_camera", Add<Camera>("RevealCamera", a_reveal.transform))));
        });
        // Six managers, each on its own root object with default fields.
        AddManagers(typeof(Voice), typeof(MusicManager), typeof(CardTableLoader), typeof(EventManager), typeof(AssetManager), typeof(AssetBundleManager));
        // The Cave card is the only card prefab. Its id "Cave" is the id the layout's slots ask
        // for.
        EncounterCard cave = Add<EncounterCard>("Cave", s_prefabs, a_card =>
        {
            Host.Set(a_card, "m_id", "Cave");
            Host.Set(a_card, "m_cardType", CardType.Encounter);
            a_card.gameObject.AddComponent<UISelectable>();
        });
        // The card manager knows only the Cave card.
        Add<CardManager>("CardManager", null, a_cards => Host.Set(a_cards, "m_cards", new List<Card> { cave }));
        MapLayout layout = Add<MapLayout>("Layout", s_prefabs, a_layout =>
        {
            // Slot i sits at column i % 3, row i / 3. For example, i = 4 gives local position (1,
            // 0, 1) and grid position (1, 1). Slot 0, at (0, 0), is the entry.
            for (int i = 0; i < 6; ++i)
            {
                Add<MapLayoutSlot>("Slot" + i, a_layout.transform, a_slot =>
                {
                    // The integer division i / 3 puts slots 0–2 in row 0 and slots 3–5 in row 1.
                    a_slot.transform.localPosition = new Vector3(i % 3, 0f, i / 3);
                    a_slot.gameObject.AddComponent<UISelectable>();
                    Host.Set(a_slot, "m_simplePathNode", a_slot.gameObject.AddComponent<SimplePathNode>());
                    Host.Set(a_slot, "m_model", a_slot.gameObject.AddComponent<Model>());
                    // The grid position repeats the same column and row as the local position, as
                    // a Vector2.
                    a_slot.GridPosition = new Vector2(i % 3, i / 3);
                    // Only slot 0 is flagged as the entry. It also gets no card, because of the i
                    // > 0 check below.
                    a_slot.PrefillData = new Fentera.Data.MapSlotData { AllowedCategories = 1, Entry = i == 0 };
                    if (i > 0)
                    {
                        // Card data refers to the card by its id. It must match the m_id given to
                        // the Cave prefab.
                        a_slot.PrefillData.CardData.Add(new Fentera.Data.CardData { Id = "Cave" });
                    }
                });
            }
        });
        Add<CardTableManager>("CardTableManager", null, a_table =>
        {
            Host.Set(a_table, "m_mapLayoutPrefab", layout);
            Host.Set(a_table, "m_mapMusic", ScriptableObject.CreateInstance<MusicSet>());
        });
        Add<Map>("Map", null, a_map =>
        {
            Host.Set(a_map, "m_selectableGroup", a_map.gameObject.AddComponent<UISelectableGroup>());
            Host.Set(a_map, "m_playerCounter", Add<PlayerCounter>("PlayerCounter", a_map.transform));
            Host.Set(a_map, "m_pathFinder", a_map.gameObject.AddComponent<SimplePathFinder>());
        });
        // Needs the Game built in BuildGame. The skip button is the only member of its own group.
        Add<GameState_Map>("GameState_Map", Game.Instance.transform, a_state =>
        {
            UISelectableGroup group = a_state.gameObject.AddComponent<UISelectableGroup>();
            UISelectable skip = Add<UISelectable>("Skip", a_state.transform);
            group.Add(skip);
            Host.Set(a_state, "m_skipSelectable", skip);
            Host.Set(a_state, "m_skipSelectableGroup", group);
            Host.Set(a_state, "m_skipDelay", 1f);
        });
    }

    /// <summary>
    /// A dialogue prefab with a_options options, each leading right to the next.
    /// </summary>
    private static Dialogue AddDialogue(string a_name, int a_options)
    {
        // Starts from the one-option dialogue under the prefab root, so the OK option is the first
        // option.
        Dialogue dialogue = AddDialogue(a_name, s_prefabs);
        // true lets the search find OK under the inactive dialogue. OK also becomes the group's
        // default selection.
        UISelectable previous = dialogue.SelectableGroup.DefaultSelectable = dialogue.GetComponentInChildren<UISelectable>(true);
        List<UISelectable> options = new List<UISelectable> { previous };
        // With a_options of 1 or less, the loop does not run and the dialogue keeps only OK. With
        // 2 it adds "Option1", linked to the right of OK.
        for (int i = 1; i < a_options; ++i)
        {
            UISelectable option = Add<UISelectable>("Option" + i, dialogue.transform);
            dialogue.SelectableGroup.Add(option);
            // Options are linked only left and right, in creation order.
            previous.selectOnRight = option;
            option.selectOnLeft = previous;
            options.Add(previous = option);
        }
        // This replaces the one-element array set by the other overload with every option.
        Host.Set(dialogue, "m_options", options.ToArray());
        return dialogue;
    }

    /// <summary>
    /// A row of the slot menu: the slot, its delete button to the right and its mod button below.
    /// </summary>
    private static UISaveSlotContainer AddSlotRow()
    {
        // The row is a dormant prefab under the prefab root, with its own selectable group.
        return Add<UISaveSlotContainer>("SlotRow", s_prefabs, a_row =>
        {
            Host.Set(a_row, "m_selectableGroup", a_row.gameObject.AddComponent<UISelectableGroup>());
            // Each of the four buttons gets a UIButtonColor on its own object. Object names drop
            // the "m_" prefix, so "m_modButtonSelectable" gives "modButtonSelectable".
            foreach (string field in new[] { "m_selectable", "m_deleteButtonSelectable_Standalone", "m_deleteButtonSelectable_Other", "m_modButtonSelectable" })
            {
                // These selectables are not added to the row's group here.
                Host.Set(a_row, field, Add<UISelectable>(field.Substring(2), a_row.transform, a_part => a_part.gameObject.AddComponent<UIButtonColor>()));
            }
            // These four fields keep a capital letter after "m_", so the objects are named
            // "SlotNameLabel", "SlotDateLabel", "SubheadingLabel" and "PercentLabel".
            foreach (string field in new[] { "m_SlotNameLabel", "m_SlotDateLabel", "m_SubheadingLabel", "m_PercentLabel" })
            {
                Host.Set(a_row, field, AddLabel(Add(field.Substring(2), a_row.transform)));
            }
            Host.Set(a_row, "m_HighlightSprite", Add("Highlight", a_row.transform));
            // The challenge icon sprite sits on the row's own object, not on a child.
            Host.Set(a_row, "m_ChallengeSpriteIcon", a_row.gameObject.AddComponent<UISprite>());
            Host.Set(a_row, "m_percentCompleteSprite", Add<UISprite>("PercentSprite", a_row.transform));
            Host.Set(a_row, "m_ModPing", Add<UIPanel>("ModPing", a_row.transform));
            // The percent item prefab is parented to the prefab root, not to the row. Items are
            // expected under m_percentTransform, set next.
            Host.Set(a_row, "m_percentItemPrefab", Add<UISaveSlotPercentItem>("PercentItem", s_prefabs, a_item =>
            {
                Host.Set(a_item, "m_sprite", Add<UISprite>("Sprite", a_item.transform));
                Host.Set(a_item, "m_label", Add<UILabel>("Label", a_item.transform));
            }));
            Host.Set(a_row, "m_percentTransform", Add("PercentItems", a_row.transform).transform);
            Host.Set(a_row, "m_EmptyString", new StringLink { Key = "slot_empty" });
            Host.Set(a_row, "m_ChallengeMapString", new StringLink { Key = "slot_map" });
        });
    }

    /// <summary>
    /// The boot: the title screen and its menus, the save-slot menu with its dialogues, the player,
    /// the challenges and the managers that boot reads, and the states from the title screen to
    /// where a run starts.
    /// </summary>
    private static void BuildBoot()
    {
        // The one challenge card is a dormant prefab.
        ChallengeCard firstChallenge = Add<ChallengeCard>("FirstChallenge", s_prefabs);
        // Challenges = { firstChallenge } adds to the tier's existing collection rather than
        // assigning a new one. There is one tier holding one challenge.
        Add<ChallengeManager>("ChallengeManager", null, a_manager => Host.Set(a_manager, "m_tiers", new List<ChallengeManager.ChallengeTier> { new ChallengeManager.ChallengeTier { Challenges = { firstChallenge } } }));
        // Eight managers, each on its own root object with default fields.
        AddManagers(typeof(Player), typeof(StartScreenController), typeof(UIModels), typeof(AddonManager), typeof(ModManager), typeof(AchievementManager), typeof(SteamManager), typeof(Fentera.EnvironmentalStates.CaravanEnvironmentStateManager));
        Menu modConfig = AddMenu<Menu>("ModConfigMenu", MenuManager.Instance.transform);
        // Selecting OK pops the mod config menu at its own priority.
        modConfig.SelectableGroup.Add(Add<UISelectable>("OK", modConfig.transform, a_ok => a_ok.SelectAction = a_selectable => MenuManager.Instance.Pop(modConfig.Priority)));
        Host.Set(MenuManager.Instance, "m_modConfigMenu", modConfig);
        // The save-slot menu is a child of the selector. The selector receives the menu, its
        // group, the container for rows, the row prefab, a Back button and three confirmation
        // dialogues.
        Add<UISaveSlotSelector>("SaveSlotSelector", null, a_selector =>
        {
            Menu menu = AddMenu<Menu>("SaveSlotMenu", a_selector.transform);
            Host.Set(a_selector, "m_Menu", menu);
            Host.Set(a_selector, "m_SelectableGroup", menu.SelectableGroup);
            Host.Set(a_selector, "m_ItemContainer", menu.transform);
            Host.Set(a_selector, "m_SaveSlotSelectorPrefab", AddSlotRow());
            Host.Set(a_selector, "m_backButtonSelectable", Add<UISelectable>("Back", menu.transform));
            // Delete and mod confirmations get two options (OK and Option1). The workshop
            // confirmation gets one.
            Host.Set(a_selector, "m_deleteConfirmationPopup", AddDialogue("DeleteDialogue", 2));
            Host.Set(a_selector, "m_modConfirmationPopup", AddDialogue("ModDialogue", 2));
            Host.Set(a_selector, "m_modWorkshopConfirmationPopup", AddDialogue("WorkshopDialogue", 1));
        });
        // Needs the Game built in BuildGame. Every state below becomes its child.
        Transform game = Game.Instance.transform;
        Add<GameState_StartScreen>("GameState_StartScreen", game, a_state =>
        {
            Host.Set(a_state, "m_idleMenu", AddMenu<Menu>("IdleMenu", a_state.transform));
            Host.Set(a_state, "m_outMenu", AddMenu<Menu>("OutMenu", a_state.transform));
        });
        Add<GameState_Profile>("GameState_Profile", game, a_state => Host.Set(a_state, "m_profileUpdateDialoguePrefab", AddDialogue("UpdateDialogue", 1)));
        Add<GameState_Start>("GameState_Start", game);
        Add<GameState_TokenUnlock>("GameState_TokenUnlock", game, a_state => Host.Set(a_state, "m_menu", AddMenu<Menu>("TokenUnlockMenu", a_state.transform)));
        Add<GameState_Intro>("GameState_Intro", game);
        Add<GameState_Attract>("GameState_Attract", game);
        Add<GameState_ChallengeMap>("GameState_ChallengeMap", game);
    }

    /// <summary>
    /// The global texts (the rarities' names), the deck builder with its mode and deck, and its hidden
    /// menu: the deck info panels, which the menu's manager shows for the mode, and the filter bar. The
    /// menu is awake for a frame, as its scene loads it, so the manager hides both panels before any
    /// show. Nothing in the game sets the mode or shows the menu.
    /// </summary>
    private static void BuildDeckBuilder()
    {
        // Keys and English values are appended in the same loop, so the n-th value belongs with
        // the n-th key.
        Add<GlobalStringLibrary>("GlobalStringLibrary", null, a_library =>
        {
            Locale english = new Locale { Language = "en" };
            // For example, CardRarity.Platinum gives the key "rarity_platinum" and the English
            // value "Platinum".
            foreach (CardRarity rarity in Enum.GetValues(typeof(CardRarity)))
            {
                a_library.Entries.Add(new GlobalStringLibrary.Entry { Key = "rarity_" + rarity.ToString().ToLowerInvariant() });
                english.Values.Add(rarity.ToString());
            }
            a_library.Locales.Add(english);
        });
        // The colour scheme hangs under UI2D and maps "#PTS" to yellow. It needs BuildUI to have
        // run.
        Host.Set(UI2D.Instance, "m_colourScheme", Add<UIColourScheme>("ColourScheme", UI2D.Instance.transform, a_scheme => Host.Set(a_scheme, "m_textColours", new List<UIColourScheme.TextColour> { new UIColourScheme.TextColour { Key = "#PTS", Colour = Color.yellow } })));
        // A root menu with no parent, inactive like every menu.
        Menu menu = AddMenu<Menu>("DeckBuilderMenu", null);
        DeckBuilderDeckInfoBasic basic = Add<DeckBuilderDeckInfoBasic>("BasicInfo", menu.transform, a_info =>
        {
            foreach (string field in new[] { "m_title", "m_counter", "m_description", "m_platinumLimitLabel", "m_brimstoneLimitLabel" })
            {
                Host.Set(a_info, field, AddLabel(Add(field.Substring(2), a_info.transform)));
            }
            Host.Set(a_info, "m_rarityLimitStringLink", new StringLink { Key = "deck_rarity_limit" });
            Host.Set(a_info, "m_rarityNoLimitLink", new StringLink { Key = "deck_rarity_nolimit" });
            Host.Set(a_info, "m_limitLabelDefaultColour", Color.white);
            Host.Set(a_info, "m_limitLabelHighlightColour", Color.yellow);
        });
        DeckBuilderDeckInfoCompanion companion = Add<DeckBuilderDeckInfoCompanion>("CompanionInfo", menu.transform, a_info =>
        {
            Host.Set(a_info, "m_table", a_info.gameObject.AddComponent<UITable>());
            foreach (string field in new[] { "m_title", "m_description", "m_name" })
            {
                Host.Set(a_info, field, AddLabel(Add(field.Substring(2), a_info.transform)));
            }
            GameObject highScore = Add("HighScore", a_info.transform);
            Host.Set(a_info, "m_highScorePivot", highScore);
            Host.Set(a_info, "m_highScoreLabel", AddLabel(Add("Score", highScore.transform)));
            Host.Set(a_info, "m_highScoreIcon", Add<UISprite>("Icon", highScore.transform));
            Host.Set(a_info, "m_attemptsLabel", AddLabel(Add("Attempts", highScore.transform)));
            Host.Set(a_info, "m_attemptsStringLink", new StringLink { Key = "deck_attempts" });
        });
        Add<DeckBuilderFilterBar>("FilterBar", menu.transform, a_bar =>
        {
            Transition transition = a_bar.gameObject.AddComponent<Transition>();
            Host.Set(transition, "m_auto", true);
            Host.Set(a_bar, "m_transition", transition);
            Host.Set(a_bar, "m_controlSet", Add<DeckBuilderFilterBarControlSet>("Bumpers", a_bar.transform, a_set =>
            {
                Host.Set(a_set, "m_leftButton", Add<NavBarButton>("Left", a_set.transform, a_button => Host.Set(a_button, "m_button", InputButton.Left)));
                Host.Set(a_set, "m_rightButton", Add<NavBarButton>("Right", a_set.transform, a_button => Host.Set(a_button, "m_button", InputButton.Right)));
            }));
            Host.Set(a_bar, "m_buttonPrefab", Add<DeckBuilderFilterButton>("FilterButton", s_prefabs, a_button =>
            {
                Host.Set(a_button, "m_label", AddLabel(a_button.gameObject));
                Host.Set(a_button, "m_selectable", a_button.gameObject.AddComponent<UISelectable>());
                Host.Set(a_button, "m_active", Add("Active", a_button.transform));
            }));
            Host.Set(a_bar, "m_dividerPrefab", Add("Divider", s_prefabs));
            Host.Set(a_bar, "m_grid", Add<UIGrid>("Grid", a_bar.transform, a_grid => Host.Set(a_grid, "m_horizontal", true)));
            Host.Set(a_bar, "m_selectableGroup", a_bar.gameObject.AddComponent<UISelectableGroup>());
            Host.Set(a_bar, "m_underline", Add<UISprite>("Underline", a_bar.transform));
        });
        Add<DeckBuilder>("DeckBuilder", null, a_builder =>
        {
            DeckBuilderMode mode = a_builder.gameObject.AddComponent<DeckBuilderMode>();
            Host.Set(mode, "m_source", Add<CardContainer>("Deck", a_builder.transform));
            // The deck builder mode has a card limit of 30.
            Host.Set(mode, "m_cardLimit", 30);
            // The only rarity rule limits Platinum cards to 3.
            Host.Set(mode, "m_rarityRules", new List<Dungeon.CardRarityRule> { new Dungeon.CardRarityRule { Rarity = CardRarity.Platinum, Limit = 3 } });
            Host.Set(a_builder, "m_activeMode", mode);
        });
        // The manager is added to the still-inactive menu after both panels exist. Its three
        // fields are therefore set before it first wakes.
        DeckBuilderDeckInfoManager infos = menu.gameObject.AddComponent<DeckBuilderDeckInfoManager>();
        Host.Set(infos, "m_menu", menu);
        Host.Set(infos, "m_basic", basic);
        Host.Set(infos, "m_companion", companion);
        // Activating the menu wakes the menu, the manager and all the children built above in one
        // step.
        menu.gameObject.SetActive(true);
        Host.Frame();
        menu.gameObject.SetActive(false);
    }
}
