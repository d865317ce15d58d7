/*
 * Tests for input handling and the menus built around it: control diagrams that follow the active
 * device style, rebinding controls on the controls screen, vibration settings stored in the
 * profile's key data, pausing when the last controller is lost, vibration effects, and scrolling
 * credits. The constructor sets up the managers the UI needs, with fresh profile storage, plus a
 * Game with play and pause states. The static helpers build screens, buttons, dialogue prefabs and
 * diagrams by assigning private fields by name. Devices are attached and detached through
 * InControl's manager, and inputs are sent with Scene.Press. Most tests check labels, active flags
 * or the game state after each step.
 */
using System.Collections.Generic;
using System.Linq;
using Fentera.Settings;
using InControl;
using UnityEngine;
using Xunit;

public class InputTests
{
    private readonly MenuManager m_menuManager;
    private readonly Game m_game;
    private readonly Transform m_dialogueRoot;
    private readonly Menu m_playMenu;
    private readonly Menu m_pauseMenu;

    public InputTests()
    {
        Host.Reset();
        // Profile data starts from an empty data path, so settings such as vibration come from
        // defaults and not from an earlier run.
        Scene.FreshDataPath();
        m_menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
        m_dialogueRoot = new GameObject("Dialogues").transform;
        // Dialogues spawned by the menu manager go under this root, where the tests later look for
        // them.
        Host.Set(m_menuManager, "m_dialogueRoot", m_dialogueRoot);
        new GameObject("UIManager").AddComponent<UIManager>();
        new GameObject("UIInputManager").AddComponent<UIInputManager>();
        Scene.AddProfile();
        new GameObject("InputManager").AddComponent<Fentera.InputManager>();
        // An empty group is unlocked in UISelection before any screen exists.
        UISelection.UnlockGroup(new GameObject("Unblock").AddComponent<UISelectableGroup>());
        m_game = new GameObject("Game").AddComponent<Game>();
        m_playMenu = Scene.AddMenu("PlayMenu");
        m_pauseMenu = Scene.AddMenu("PauseMenu", 0f, true);
        // The play and pause states are built under the Game with their menus assigned, matching
        // the state setup in GameTests.
        Host.Set(Scene.Build("Level_Play", a_object => a_object.AddComponent<GameState_Level_Play>(), m_game.transform).GetComponent<GameState_Level_Play>(), "m_playMenu", m_playMenu);
        Host.Set(Scene.Build("Level_Pause", a_object => a_object.AddComponent<GameState_Level_Pause>(), m_game.transform).GetComponent<GameState_Level_Pause>(), "m_pauseMenu", m_pauseMenu);
    }

    private static void DetachAll()
    {
        // The device list is copied first, so detaching does not change the collection while it is
        // being enumerated.
        foreach (InputDevice device in InControl.InputManager.Devices.ToList())
        {
            InControl.InputManager.DetachDevice(device);
        }
    }

    /// <summary>
    /// A hidden screen whose selectable group holds the given selectables.
    /// </summary>
    private static T AddScreen<T>(string a_name, params UISelectable[] a_selectables) where T : Menu
    {
        // The screen stays inactive until it is pushed onto the menu stack.
        GameObject gameObject = new GameObject(a_name);
        gameObject.SetActive(false);
        UISelectableGroup group = gameObject.AddComponent<UISelectableGroup>();
        T screen = gameObject.AddComponent<T>();
        Host.Set(screen, "m_group", group);
        foreach (UISelectable selectable in a_selectables)
        {
            selectable.transform.parent = gameObject.transform;
            // Each selectable is moved under the screen and added to its group, so the group's
            // navigation covers them in the order given.
            group.Add(selectable);
        }
        return screen;
    }

    private static PauseMenuButton AddButton(string a_name)
    {
        GameObject gameObject = new GameObject(a_name);
        gameObject.AddComponent<UISelectable>();
        // The button gets a UISelectable as well, so it can be listed in a selectable group.
        return gameObject.AddComponent<PauseMenuButton>();
    }

    private static Dialogue AddDialoguePrefab(string a_name)
    {
        GameObject prefab = new GameObject(a_name);
        prefab.SetActive(false);
        Dialogue dialogue = prefab.AddComponent<Dialogue>();
        // Dialogue priority is what the menu stack uses to place and find these dialogues.
        Host.Set(dialogue, "m_priority", MenuManager.StackPriority.Dialogue);
        return dialogue;
    }

    private static ControllerScreen AddControllerScreen(GameObject a_xboxPanel)
    {
        PauseMenuButton vibration = AddButton("Vibration");
        ControllerScreen screen = AddScreen<ControllerScreen>("ControllerScreen", vibration.GetComponent<UISelectable>());
        // The vibration button is the only selectable, so an Action1 press on the open screen
        // toggles vibration.
        Host.Set(screen, "m_vibrationItem", vibration);
        Host.Set(screen, "m_vibrationLabel", Scene.AddLabel(vibration.gameObject));
        // These keys are expected to resolve to the On and Off label texts checked in the tests.
        Host.Set(screen, "m_vibrationEnabledString", new StringLink { Key = "setting_on" });
        Host.Set(screen, "m_vibrationDisabledString", new StringLink { Key = "setting_off" });
        // Only Xbox-style controllers have a panel, so any other device should leave the panel
        // hidden.
        Host.Set(screen, "m_panelBindings", new[] { new ControllerScreen.PanelBinding { Class = InputDeviceClass.Controller, Style = new[] { InputDeviceStyle.Xbox }, Panel = a_xboxPanel } });
        return screen;
    }

    /// <summary>
    /// A layout with an element for Action3 and one for Start, each labelled, and naming the Up
    /// button on a keyboard.
    /// </summary>
    private static GameObject AddLayout(string a_name, Transform a_parent)
    {
        return Scene.Build(a_name, a_layout =>
        {
            // Action3 comes before Start, so Labels(...)[0] is the Action3 element and [1] is the
            // Start element.
            foreach (InputControlType control in new[] { InputControlType.Action3, InputControlType.Start })
            {
                Scene.Build(control.ToString(), a_element =>
                {
                    ControlDiagramElement element = a_element.AddComponent<ControlDiagramElement>();
                    Host.Set(element, "m_control", control);
                    Host.Set(element, "m_secondaryControls", new InputControlType[0]);
                    Host.Set(element, "m_extraAlphaSprites", new UIWidget[0]);
                    Host.Set(element, "m_buttonLabel", Scene.AddLabel(a_element));
                    // The control button shares the element's label rather than having one of its
                    // own.
                    Host.Set(a_element.AddComponent<InputControlsButton>(), "m_label", a_element.GetComponent<UILabel>());
                }, a_layout.transform);
            }
        }, a_parent);
    }

    private static T AddDiagram<T>(string a_name, Transform a_parent, UserInputControl.ControlMethod a_method, params InputDeviceStyle[] a_styles) where T : ControlDiagram
    {
        return Scene.Build(a_name, a_object =>
        {
            T diagram = a_object.AddComponent<T>();
            Host.Set(diagram, "m_controlMethod", a_method);
            Host.Set(diagram, "m_deviceStyles", a_styles);
            // Each diagram holds one "Default" layout, whose labels Labels() returns.
            AddLayout("Default", a_object.transform);
        }, a_parent).GetComponent<T>();
    }

    private static UILabel[] Labels(Component a_diagram)
    {
        // Inactive elements are included, in hierarchy order, so hidden layouts such as the Joycon
        // one can be read too.
        return a_diagram.GetComponentsInChildren<ControlDiagramElement>(true).Select(a_element => a_element.GetComponent<UILabel>()).ToArray();
    }

    [Fact]
    public void TheDiagramOfTheActiveDevicesStyleIsShownWithItsActionsOnTheirButtons()
    {
        ControlDiagram xbox = null;
        ControlDiagram playStation = null;
        Scene.Build("Diagrams", a_object =>
        {
            ControlDiagramManager manager = a_object.AddComponent<ControlDiagramManager>();
            xbox = AddDiagram<ControlDiagram>("Xbox", a_object.transform, UserInputControl.ControlMethod.Controller, InputDeviceStyle.Xbox);
            playStation = AddDiagram<ControlDiagram>("PlayStation", a_object.transform, UserInputControl.ControlMethod.Controller, InputDeviceStyle.PlayStation);
            Host.Set(manager, "m_controlDiagrams", new[] { xbox, playStation });
            Host.Set(manager, "m_kbMouseDiagram", AddDiagram<ControlDiagram>("Keyboard", a_object.transform, UserInputControl.ControlMethod.KeyboardMouse));
            Host.Set(manager, "m_fallbackDiagram", AddDiagram<ControlDiagram>("Fallback", a_object.transform, UserInputControl.ControlMethod.Controller));
        });
        // The most recently attached device becomes the active one, which decides which diagram is
        // shown.
        InputDevice xboxPad = new InputDevice(InputDeviceClass.Controller, InputDeviceStyle.Xbox);
        InputDevice playStationPad = new InputDevice(InputDeviceClass.Controller, InputDeviceStyle.PlayStation);

        InControl.InputManager.AttachDevice(xboxPad);
        Assert.True(xbox.gameObject.activeSelf);
        // The default Weapon action is shown on Action3, and Start's element is hidden because
        // nothing is shown for it.
        Assert.Equal("Weapon", Labels(xbox)[0].text);
        Assert.False(Labels(xbox)[1].gameObject.activeSelf);

        InControl.InputManager.AttachDevice(playStationPad);
        Assert.False(xbox.gameObject.activeSelf);
        Assert.True(playStation.gameObject.activeSelf);
        Assert.Equal("Weapon", Labels(playStation)[0].text);

        // Once the PlayStation pad is removed, the Xbox pad is active again and its diagram comes
        // back.
        InControl.InputManager.DetachDevice(playStationPad);
        Assert.True(xbox.gameObject.activeSelf);
        InControl.InputManager.DetachDevice(xboxPad);
    }

    [Fact]
    public void AnUnknownStyleFallsBackTheSettingOverridesTheStyleAndNoControllerShowsTheKeyboard()
    {
        ControlDiagram fallback = null;
        SwitchControlDiagram nintendo = null;
        ControlDiagram keyboard = null;
        GameObject joycon = null;
        Scene.Build("Diagrams", a_object =>
        {
            ControlDiagramManager manager = a_object.AddComponent<ControlDiagramManager>();
            nintendo = AddDiagram<SwitchControlDiagram>("Switch", a_object.transform, UserInputControl.ControlMethod.Controller, InputDeviceStyle.NintendoSwitch);
            joycon = AddLayout("Joycon", nintendo.transform);
            Host.Set(nintendo, "m_defaultLayout", Labels(nintendo)[0].transform.parent.gameObject);
            Host.Set(nintendo, "m_joyconLayout", joycon);
            Host.Set(nintendo, "m_proLayout", new GameObject("Pro"));
            keyboard = AddDiagram<ControlDiagram>("Keyboard", a_object.transform, UserInputControl.ControlMethod.KeyboardMouse);
            fallback = AddDiagram<ControlDiagram>("Fallback", a_object.transform, UserInputControl.ControlMethod.Controller);
            Host.Set(manager, "m_controlDiagrams", new ControlDiagram[] { nintendo });
            Host.Set(manager, "m_kbMouseDiagram", keyboard);
            Host.Set(manager, "m_fallbackDiagram", fallback);
        });

        // A default-constructed device has no known style, so the fallback diagram is shown.
        InControl.InputManager.AttachDevice(new InputDevice());
        Assert.True(fallback.gameObject.activeSelf);

        SettingsManager settings = new GameObject("SettingsManager").AddComponent<SettingsManager>();
        // An overridden style wins over the Xbox pad's own style, so the Switch diagram is chosen
        // with its default layout.
        Host.Set(settings.ControlSettings, "m_overrideInputDeviceStyle", InputDeviceStyle.NintendoSwitch);
        InControl.InputManager.AttachDevice(new InputDevice(InputDeviceClass.Controller, InputDeviceStyle.Xbox));
        Assert.False(fallback.gameObject.activeSelf);
        Assert.True(nintendo.gameObject.activeSelf);
        Assert.Equal("Weapon", Labels(nintendo)[0].text);
        Assert.False(joycon.activeSelf);
        // The inactive Joycon layout keeps an empty label, so only the active layout is filled in.
        Assert.Equal(string.Empty, Labels(joycon.transform)[0].text);

        DetachAll();
        // With no device attached, the active class is Unknown and the keyboard-and-mouse diagram
        // takes over.
        Assert.Equal(InputDeviceClass.Unknown, Fentera.InputManager.ActiveDeviceClass);
        Assert.True(keyboard.gameObject.activeSelf);
        Assert.Equal("Up", Labels(keyboard)[0].text);
    }

    [Fact]
    public void AChosenBindingIsSetAndASharedOneKeepsTheControlsScreenOpenWithItsDialogue()
    {
        GameObject prefabs = new GameObject("Prefabs");
        // The row prefab sits under an inactive parent, so the grid's clones are made from a
        // template that is not itself running.
        prefabs.SetActive(false);
        ControlBindElement row = Scene.Build("Row", a_object =>
        {
            ControlBindElement element = a_object.AddComponent<ControlBindElement>();
            Host.Set(element, "m_nameLabel", Scene.AddLabel(a_object));
            GameObject field = Scene.Build("Field", a_field => a_field.AddComponent<UISelectable>(), a_object.transform);
            Host.Set(element, "m_bindingFields", new[] { new ControlBindElement.BindingField { Selectable = field.GetComponent<UISelectable>(), Label = field.AddComponent<UILabel>() } });
        }, prefabs.transform).GetComponent<ControlBindElement>();
        ControlsBindingsGrid grid = Scene.Build("Combat", a_object =>
        {
            ControlsBindingsGrid bindings = a_object.AddComponent<ControlsBindingsGrid>();
            Host.Set(bindings, "m_grid", a_object.AddComponent<UIGrid>());
            a_object.AddComponent<UISelectableGroup>();
            Host.Set(bindings, "m_bindElementPrefab", row);
        }).GetComponent<ControlsBindingsGrid>();
        PauseMenuButton defaults = AddButton("Defaults");
        ControlsScreen screen = AddScreen<ControlsScreen>("ControlsScreen");
        // The grid's group is nested in the screen's group, so navigation on the screen reaches
        // the binding fields.
        screen.SelectableGroup.Groups.Add(grid.SelectableGroup);
        Host.Set(screen, "m_bindingsGrids", new[] { grid });
        Host.Set(screen, "m_defaultsItem", defaults);
        Host.Set(screen, "m_controllerScreen", AddControllerScreen(new GameObject("XboxPanel")));
        Host.Set(screen, "m_invalidDialoguePrefab", AddDialoguePrefab("Invalid"));
        PauseMenuManager pauseMenu = new GameObject("PauseMenuManager").AddComponent<PauseMenuManager>();
        // The pause menu manager maps the Controls state to this screen, so SetState can open it.
        Host.Set(pauseMenu, "m_states", new[] { new PauseMenuManager.State { Name = PauseMenuManager.State.StateName.Controls, Menu = screen } });
        Host.Set(m_menuManager, "m_pauseMenuManager", pauseMenu);
        m_game.SetActiveGameState<GameState_Level_Play>();

        m_menuManager.PauseMenuManager.SetState(PauseMenuManager.State.StateName.Controls);
        // After a frame the game is paused and the controls screen has replaced the pause menu.
        Host.Frame();
        Assert.IsType<GameState_Level_Pause>(m_game.ActiveGameState);
        Assert.True(screen.gameObject.activeSelf);
        Assert.False(m_pauseMenu.gameObject.activeSelf);
        // DPadDown moves onto Weapon's binding field, Action1 starts listening, and Action4
        // becomes the new binding.
        Scene.Press(InputControlType.DPadDown);
        Scene.Press(InputControlType.Action1);
        Scene.Press(InputControlType.Action4);
        List<ControlBindElement> rows = grid.BindElements;
        Assert.Equal(new[] { "Weapon", "Artifact", "Pause" }, rows.Select(a_row => a_row.GetComponent<UILabel>().text));
        Assert.Equal("Action4", rows[0].BindingFields[0].Label.text);
        // Weapon and Artifact now share Action4, so both rows are flagged invalid while Pause
        // stays valid.
        Assert.Equal(new[] { true, true, false }, rows.Select(a_row => a_row.Invalid));

        // Backing out with invalid rows keeps the screen on the stack and spawns the
        // invalid-binding dialogue instead.
        screen.OnBack();
        Assert.True(m_menuManager.StackContains(screen));
        Dialogue invalid = m_dialogueRoot.GetComponentInChildren<Dialogue>();
        Assert.NotNull(invalid);
        invalid.Close();
        Scene.Press(InputControlType.Action1);
        // While listening, DPadDown is taken as the binding rather than used for navigation.
        Scene.Press(InputControlType.DPadDown);
        Assert.Equal("DPadDown", rows[0].BindingFields[0].Label.text);
        Scene.Press(InputControlType.Action1);
        Scene.Press(InputControlType.Action3);
        // Binding Action3 is written into the combat action set's first action, and it clears
        // every invalid flag.
        Assert.Equal(InputControlType.Action3, Fentera.InputManager.Instance.CombatActionSet.Actions[0].Bindings[0]);
        Assert.DoesNotContain(rows, a_row => a_row.Invalid);

        // With all bindings valid, back closes the screen, and the game returns to play with the
        // play menu shown.
        screen.OnBack();
        Assert.False(m_menuManager.StackContains(screen));
        Assert.IsType<GameState_Level_Play>(m_game.ActiveGameState);
        Assert.True(m_playMenu.gameObject.activeSelf);
    }

    [Fact]
    public void TheControllerScreenShowsTheDevicesPanelAndSavesVibrationInTheKeyData()
    {
        GameObject xboxPanel = new GameObject("XboxPanel");
        ControllerScreen screen = AddControllerScreen(xboxPanel);
        InputDevice pad = new InputDevice(InputDeviceClass.Controller, InputDeviceStyle.Xbox);
        InControl.InputManager.AttachDevice(pad);

        m_menuManager.Push(screen);
        // The Xbox pad matches the single panel binding, so the panel is shown when the screen
        // opens.
        Assert.True(xboxPanel.activeSelf);
        UILabel label = screen.GetComponentInChildren<UILabel>();
        // Vibration is on by default, and Action1 on the only selectable toggles it off.
        Assert.Equal("On", label.text);
        Scene.Press(InputControlType.Action1);
        InControl.InputManager.DetachDevice(pad);

        Assert.Equal("Off", label.text);
        // The profile manager is destroyed and recreated after a frame, which forces the value to
        // be read back from saved key data.
        Object.Destroy(ProfileManager.Instance.gameObject);
        Host.Frame();
        Scene.AddProfile();
        // A stored 0 is expected; the fallback of 1 would only come back if nothing had been
        // saved.
        Assert.Equal(0, ProfileManager.Instance.Profile.KeyData.GetInt("VIBRATION", 1));
        screen.Refresh();
        // Refreshing with no Xbox pad attached hides the panel again.
        Assert.False(xboxPanel.activeSelf);
    }

    [Fact]
    public void VibrationOffInTheLoadedProfileReachesNoDeviceUntilTheScreenTurnsItOn()
    {
        ControllerScreen screen = AddControllerScreen(new GameObject("XboxPanel"));
        ProfileManager.Instance.Profile.KeyData.SetInt("VIBRATION", 0);
        // Selecting the profile loads the VIBRATION value of 0 that was just set.
        ProfileManager.Instance.SetPlayerProfile(0);
        m_menuManager.Push(screen);

        Scene.Device.Vibrate(0.4f);
        // While vibration is off, requests are dropped and the device stays at 0. Toggling it on
        // lets the next 0.4 through.
        Assert.Equal(0f, Scene.Device.Vibration);
        Scene.Press(InputControlType.Action1);
        Scene.Device.Vibrate(0.4f);
        Assert.Equal(0.4f, Scene.Device.Vibration);
    }

    [Fact]
    public void LosingTheLastDeviceDuringPlayPausesOnceWithTheDialogueAndClosingItResumes()
    {
        Scene.Build("ControllerPresenceDetect", a_object => Host.Set(a_object.AddComponent<ControllerPresenceDetect>(), "m_dialoguePrefab", AddDialoguePrefab("NoController")));
        // The scene device is touched so that a device exists during play; the test then removes
        // it.
        _ = Scene.Device;
        m_game.SetActiveGameState<GameState_Level_Play>();

        DetachAll();
        // Three frames give the presence check time to notice that no device is left.
        Host.Run(3);
        Assert.IsType<GameState_Level_Pause>(m_game.ActiveGameState);
        Dialogue[] shown = m_dialogueRoot.GetComponentsInChildren<Dialogue>();
        // Exactly one dialogue is expected, so the loss pauses the game once and does not stack
        // dialogues on later frames.
        Assert.Single(shown);
        Assert.True(m_menuManager.Paused);

        shown[0].Close();
        // Closing the dialogue and running a frame resumes play and removes the dialogue.
        Host.Frame();
        Assert.IsType<GameState_Level_Play>(m_game.ActiveGameState);
        Assert.Empty(m_dialogueRoot.GetComponentsInChildren<Dialogue>());
    }

    [Fact]
    public void AVibrationReachesTheActiveDeviceIsSilencedWhilePausedAndStopsAtItsEnd()
    {
        VibrationEffectController vibration = Scene.Build("Rumble", a_object =>
        {
            VibrationEffectController controller = a_object.AddComponent<VibrationEffectController>();
            // A flat curve at 1 times an intensity of 0.5 gives a steady 0.5 on the device.
            Host.Set(controller, "m_curve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f)));
            Host.Set(controller, "m_intensity", 0.5f);
        }).GetComponent<VibrationEffectController>();
        InputDevice device = Scene.Device;

        // Init is called with all four arguments null, and the effect still plays.
        vibration.Init(null, null, null, null);
        Host.Frame();
        Assert.Equal(0.5f, device.Vibration);
        Assert.False(vibration.IsDone);
        // A pausing menu on the stack silences the device, and popping it restores the vibration.
        m_menuManager.Push(Scene.AddMenu("Pause", 0f, true));
        Host.Frame();
        Assert.Equal(0f, device.Vibration);
        m_menuManager.Pop();
        Host.Frame();
        Assert.Equal(0.5f, device.Vibration);

        // After 16 more frames the effect has ended, the device is back at 0, and IsDone reports
        // completion.
        Host.Run(16);
        Assert.Equal(0f, device.Vibration);
        Assert.True(vibration.IsDone);
    }

    [Fact]
    public void TheCreditsScrollAfterTheirDelayAndTheRightStickScrollsThemBackToTheStartAndNoFurther()
    {
        GameObject view = null;
        CreditsList goodEnding = null;
        Scene.Build("Credits", a_object =>
        {
            view = Scene.Build("View", a_view =>
            {
                UIPanel panel = a_view.AddComponent<UIPanel>();
                // A 100 by 200 clip region limits how many names are visible, and names outside it
                // are expected to be disabled.
                panel.baseClipRegion = new Vector4(0f, 0f, 100f, 200f);
                a_view.AddComponent<UIScrollView>();
            }, a_object.transform);
            CreditsList names = Scene.Build("Names", a_list => a_list.AddComponent<CreditsList>(), view.transform).GetComponent<CreditsList>();
            for (int i = 0; i < 10; i++)
            {
                Scene.Build("Name" + i, a_name => a_name.AddComponent<UIWidget>(), names.transform);
            }
            // The good-ending list is expected to stay hidden, since nothing here marks a good
            // ending.
            goodEnding = Scene.Build("GoodEnding", a_list => Host.Set(a_list.AddComponent<CreditsList>(), "m_goodEndingOnly", true), view.transform).GetComponent<CreditsList>();
            Credits credits = a_object.AddComponent<Credits>();
            Host.Set(credits, "m_creditsLists", new[] { names, goodEnding });
            Host.Set(credits, "m_clippingPanel", view.GetComponent<UIPanel>());
            CreditsControls controls = a_object.AddComponent<CreditsControls>();
            Host.Set(controls, "m_scrollView", view.GetComponent<UIScrollView>());
            Host.Set(controls, "m_autoScrollDelay", 0.5f);
            Host.Set(controls, "m_autoScrollSpeed", 1f);
            // With a 0.5 s delay and auto-scroll speed 1, the view moves up slowly, while the
            // stick scrolls at speed 2.
            Host.Set(controls, "m_scrollSpeed", 2f);
        });
        UIWidget[] names = view.GetComponentsInChildren<UIWidget>();
        InputControl stickUp = Scene.Device.GetControl(InputControlType.RightStickUp);

        Host.Run(30);
        Assert.False(goodEnding.gameObject.activeSelf);
        // Only the first three names fit in the clip region at first.
        Assert.Equal(new[] { true, true, true, false }, names.Take(4).Select(a_name => a_name.enabled));
        Host.Run(60);
        // After the delay the view has scrolled up to between 50 and 70, bringing the fourth name
        // into view.
        Assert.InRange(view.transform.localPosition.y, 50f, 70f);
        Assert.True(names[3].enabled);

        // Holding the right stick up for 40 frames scrolls back toward the start, and the view
        // should stop near 0 instead of going past it.
        stickUp.UpdateWithState(true);
        Host.Run(40);
        stickUp.UpdateWithState(false);
        Host.Run(10);
        Assert.InRange(view.transform.localPosition.y, -0.01f, 2f);
        Assert.False(names[3].enabled);
    }
}
