/*
 * Sets up a fresh scene with a MenuManager, UIManager, input manager, Game and profile, then
 * checks menus, selection groups, dialogues, fades, subtitles, option toggles and label helpers.
 * Each fact drives them with simulated presses and host frames. Menus come from Scene.AddMenu, and
 * AddSelectables gives a menu a selectable group with one child object per name. Private fields
 * are set through Host.Set, so each fact wires only the parts it reads. Since every fact gets a
 * new instance, the constructor's reset runs before each one.
 */
using System.Collections.Generic;
using System.IO;
using InControl;
using UnityEngine;
using Xunit;

public class MenuTests
{
    private readonly MenuManager m_menuManager;
    private readonly UIManager m_uiManager;

    public MenuTests()
    {
        // Host.Reset and a fresh data path run first, so objects and saved profile files from an
        // earlier fact do not carry over.
        Host.Reset();
        Scene.FreshDataPath();
        m_menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
        m_uiManager = new GameObject("UIManager").AddComponent<UIManager>();
        new GameObject("UIInputManager").AddComponent<UIInputManager>();
        new GameObject("Game").AddComponent<Game>();
        Scene.AddProfile();
        // A new, unused group is passed to UnlockGroup before any fact runs.
        UISelection.UnlockGroup(new GameObject("Unblock").AddComponent<UISelectableGroup>());
    }

    /// <summary>
    /// A menu whose selectable group holds the given selectables, each on an object of its own.
    /// </summary>
    private static UISelectable[] AddSelectables(Menu a_menu, params string[] a_names)
    {
        // The group is injected into the menu's private m_group, so pushing the menu hands this
        // group the selection.
        UISelectableGroup group = a_menu.gameObject.AddComponent<UISelectableGroup>();
        Host.Set(a_menu, "m_group", group);
        List<UISelectable> selectables = new List<UISelectable>();
        foreach (string name in a_names)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.transform.parent = a_menu.transform;
            selectables.Add(gameObject.AddComponent<UISelectable>());
            // Each selectable joins the group in name order, so index 0 of the returned array is
            // the first name given.
            group.Add(selectables[selectables.Count - 1]);
        }
        return selectables.ToArray();
    }

    [Fact]
    public void PushHidesTheMenuBelowAndPopShowsItAgainAfterTheTransitions()
    {
        // Both menus take 0.5 seconds per transition; the facts wait 31 frames for one to end.
        Menu first = Scene.AddMenu("First", 0.5f);
        Menu second = Scene.AddMenu("Second", 0.5f);
        List<string> completed = new List<string>();
        second.OnTransitionsComplete += (a_menu, a_showing) => completed.Add(a_menu.name + (a_showing ? " shown" : " hidden"));

        Assert.True(m_menuManager.Push(first));
        Assert.True(m_menuManager.IsTransitioning);
        // Push is refused while a transition is still running.
        Assert.False(m_menuManager.Push(second));
        Host.Run(31);
        Assert.False(m_menuManager.IsTransitioning);

        Assert.True(m_menuManager.Push(second));
        Host.Run(31);
        // Pushing a menu on the same stack deactivates the one below it.
        Assert.False(first.gameObject.activeSelf);
        Assert.True(second.gameObject.activeSelf);

        Assert.True(m_menuManager.Pop(MenuManager.StackPriority.Primary));
        // Only one pop is accepted while its transition runs; the second returns false.
        Assert.False(m_menuManager.Pop());
        Host.Run(31);
        Assert.True(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        // The handler is only on the second menu, so the log holds its show and its hide, in that
        // order.
        Assert.Equal(new[] { "Second shown", "Second hidden" }, completed);

        // PopAll empties the primary stack, after which Pop has nothing left to take.
        m_menuManager.PopAll(MenuManager.StackPriority.Primary);
        Assert.False(m_menuManager.StackContains(first));
        Assert.False(m_menuManager.Pop());
    }

    [Fact]
    public void EachPriorityHasItsOwnStack()
    {
        Menu level = Scene.AddMenu("Level", 1f);
        // The dialogue menu is pausing and uses the Dialogue priority stack, so pushing it leaves
        // the level menu on its own stack and still active.
        Menu dialogue = Scene.AddMenu("Dialogue", 0f, true, MenuManager.StackPriority.Dialogue);
        m_menuManager.Push(level);

        Assert.True(m_menuManager.Push(dialogue));
        Assert.True(level.gameObject.activeSelf);
        Assert.True(m_menuManager.Paused);
        Assert.True(m_menuManager.Pop(MenuManager.StackPriority.Dialogue));
        Assert.False(m_menuManager.Paused);
        Assert.True(m_menuManager.StackContains(level));
    }

    [Fact]
    public void APausingMenuStopsGameTimeUntilItLeavesAndItsTransitionsStillEnd()
    {
        // The game's own scale of 0.5 is expected to come back once the pausing menu is popped.
        Game.Instance.TimeScale = 0.5f;
        m_menuManager.Push(Scene.AddMenu("Pause", 0.5f, true));
        Host.Run(31);

        // Time stands still at 0 while the menu is up, yet its transition still ends, since Pop is
        // accepted after the 31 frames.
        Assert.Equal(0f, Time.time);
        Assert.True(m_menuManager.Pop());
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void TheDPadMovesTheSelectionOfAPushedMenuAndAction1PressesIt()
    {
        Menu menu = Scene.AddMenu("Pause");
        UISelectable[] buttons = AddSelectables(menu, "Resume", "Options", "Quit");
        buttons[0].selectOnDown = buttons[1];
        buttons[1].selectOnDown = buttons[2];
        // Quit cannot be selected, so the second DPadDown leaves the hover on Options.
        buttons[2].IsSelectable = false;
        List<string> log = new List<string>();
        foreach (UISelectable button in buttons)
        {
            button.OnHoverEvent += (a_selectable, a_hovered) => log.Add(a_selectable.name + (a_hovered ? " hovered" : " left"));
        }
        buttons[1].SelectAction = a_selectable => log.Add(a_selectable.name + " pressed");
        m_menuManager.Push(menu);

        // On push the first button is hovered; the moves then log a leave before each new hover,
        // and only Options has a press action.
        Scene.Press(InputControlType.DPadDown);
        Scene.Press(InputControlType.DPadDown);
        Scene.Press(InputControlType.Action1);

        Assert.Equal(new[] { "Resume hovered", "Resume left", "Options hovered", "Options pressed" }, log);
    }

    [Fact]
    public void APressGoesToTheInnermostGroupWithAnActionAndGroupsLeadUpAndDown()
    {
        UISelectableGroup rows = Scene.Build("Rows", a_object => a_object.AddComponent<UISelectableGroup>()).GetComponent<UISelectableGroup>();
        UISelectableGroup[] row = new UISelectableGroup[2];
        UISelectable[] items = new UISelectable[2];
        List<string> log = new List<string>();
        for (int i = 0; i < 2; ++i)
        {
            row[i] = new GameObject("Row" + i).AddComponent<UISelectableGroup>();
            items[i] = new GameObject("Item" + i).AddComponent<UISelectable>();
            row[i].Add(items[i]);
            // The rows group holds the two row groups, and only Row0 leads down to Row1. The focus
            // log follows the move from Row0 to Row1.
            rows.Groups.Add(row[i]);
            row[i].OnFocus += (a_group, a_focus) => log.Add(a_group.name + (a_focus ? " focused" : " unfocused"));
        }
        row[0].selectOnDown = row[1];
        // At first only the outer group has an action, so the press reports Row1's choice through
        // it. Once Row1 has its own action, the next press goes to Row1 instead, and the outer
        // action is not called again.
        rows.SelectAction = a_selectable => log.Add(rows.Selection.SelectedGroup.name + " chose " + a_selectable.name);

        Assert.True(UISelection.TrySetGroup(rows));
        Scene.Press(InputControlType.DPadDown);
        Scene.Press(InputControlType.Action1);
        row[1].SelectAction = a_selectable => log.Add("Row1 took " + a_selectable.name);
        Scene.Press(InputControlType.Action1);

        Assert.Equal(new[] { "Row0 focused", "Row0 unfocused", "Row1 focused", "Row1 chose Item1", "Row1 took Item1" }, log);
    }

    [Fact]
    public void ABlockedCategoryAndALockedGroupKeepTheSelectionUntilUnlocked()
    {
        UISelectableGroup first = new GameObject("First").AddComponent<UISelectableGroup>();
        UISelectableGroup second = new GameObject("Second").AddComponent<UISelectableGroup>();
        UISelectable item = new GameObject("Item").AddComponent<UISelectable>();
        second.Add(item);
        bool hovered = false;
        item.OnHoverEvent += (a_selectable, a_hovered) => hovered = a_hovered;

        Assert.True(UISelection.TrySetGroup(first));
        // While the first group is locked, no other group can take the selection.
        UISelection.LockGroup(first);
        Assert.False(UISelection.TrySetGroup(second));
        UISelection.UnlockGroup(first);
        // A false second argument takes the group without hovering its item, so hovered stays
        // false until TryHover.
        Assert.True(UISelection.TrySetGroup(second, false));
        Assert.False(hovered);
        Assert.True(UISelection.TryHover(item));

        // Blocking the Main category drops the hover and refuses both setting the group and
        // hovering. After UnlockGroup the fact expects the group to take the selection again and
        // hover its item, and TryClearGroup then drops the hover.
        UISelection.BlockSelectionByCategory(SelectionCategory.Main);
        Assert.False(hovered);
        Assert.False(UISelection.TrySetGroup(second));
        Assert.False(UISelection.TryHover(item));
        UISelection.UnlockGroup(second);
        Assert.True(UISelection.TrySetGroup(second));
        Assert.True(hovered);
        UISelection.TryClearGroup(second);
        Assert.False(hovered);
    }

    [Fact]
    public void ADialogueTakesTheSelectionRunsItsOptionsAndGivesTheSelectionBackWhenClosed()
    {
        GameObject root = new GameObject("Dialogues");
        Host.Set(m_menuManager, "m_dialogueRoot", root.transform);
        GameObject prefab = new GameObject("Confirm");
        // The inactive prefab is a template; Show is expected to make an instance parented under
        // m_dialogueRoot.
        prefab.SetActive(false);
        Dialogue dialogue = prefab.AddComponent<Dialogue>();
        Host.Set(dialogue, "m_priority", MenuManager.StackPriority.Dialogue);
        UISelectableGroup group = prefab.AddComponent<UISelectableGroup>();
        Host.Set(dialogue, "m_group", group);
        UISelectable yes = new GameObject("Yes").AddComponent<UISelectable>();
        UISelectable no = new GameObject("No").AddComponent<UISelectable>();
        yes.transform.parent = prefab.transform;
        no.transform.parent = prefab.transform;
        Host.Set(group, "m_selectables", new List<UISelectable> { yes, no });
        yes.selectOnRight = no;
        no.selectOnLeft = yes;
        Host.Set(dialogue, "m_options", new[] { yes, no });
        UISelectableGroup slots = new GameObject("Slots").AddComponent<UISelectableGroup>();
        UISelectable slot = new GameObject("Slot").AddComponent<UISelectable>();
        slots.Add(slot);
        UISelection.TrySetGroup(slots);
        // The slots group is locked before the dialogue opens, yet the dialogue still takes the
        // selection.
        UISelection.LockGroup(slots);
        int deleted = 0;

        Dialogue shown = Dialogue.Show(prefab.GetComponent<Dialogue>());
        shown.SetOptionAction(0, () => { ++deleted; shown.Close(); });
        // With option 1 disabled, pressing after moving right to No leaves the dialogue open.
        // Moving back to Yes and pressing runs its action, which counts and closes.
        shown.SetOptionEnabled(1, false);
        Assert.Same(root.transform, shown.transform.parent);
        Scene.Press(InputControlType.DPadRight);
        Scene.Press(InputControlType.Action1);
        Assert.True(Dialogue.IsOpen(shown));
        Scene.Press(InputControlType.DPadLeft);
        Scene.Press(InputControlType.Action1);

        Assert.Equal(1, deleted);
        Assert.False(Dialogue.IsOpen(shown));
        // Once the dialogue closes, the selection goes back to the locked slots group. Another
        // group cannot take it, but the slot can still be hovered.
        Assert.False(UISelection.TrySetGroup(new GameObject("Other").AddComponent<UISelectableGroup>()));
        Assert.True(UISelection.TryHover(slot));

        Dialogue second = Dialogue.Show(prefab.GetComponent<Dialogue>());
        // The second instance has no option action set, and the first press is expected to close
        // it.
        Scene.Press(InputControlType.Action1);
        Assert.False(Dialogue.IsOpen(second));
    }

    [Fact]
    public void TransitionCounterShowsOnTheFirstRequestAndHidesAfterTheLastRelease()
    {
        GameObject fade = Scene.Build("BlackFade", a_object =>
        {
            Transition transition = a_object.AddComponent<Transition>();
            // The show duration is 0.25 and the hide duration is 0.5; these are the values
            // FadeToBlack returns when it starts a show or a hide.
            Host.Set(transition, "m_showDuration", 0.25f);
            Host.Set(transition, "m_hideDuration", 0.5f);
            Host.Set(a_object.AddComponent<TransitionCounter>(), "m_transition", transition);
        });
        UI3D ui = Scene.Build("UI3D", a_object =>
        {
            a_object.AddComponent<UIRoot>();
            Host.Set(a_object.AddComponent<UI3D>(), "m_blackFade", fade.GetComponent<TransitionCounter>());
        }).GetComponent<UI3D>();
        Transition black = fade.GetComponent<Transition>();

        Assert.Same(ui, UI3D.Instance);
        Assert.Same(ui.GetComponent<UIRoot>(), ui.UIRoot);
        Assert.True(black.IsShown);
        // The fade counts requests. The first request returns the 0.25 show time and a second
        // returns 0. The first release returns 0 and stays shown, and only the last release
        // returns 0.5 and hides.
        Assert.Equal(0.25f, ui.FadeToBlack(true));
        Assert.Equal(0f, ui.FadeToBlack(true));
        Assert.Equal(0f, ui.FadeToBlack(false));
        Assert.True(black.IsShown);
        Assert.Equal(0.5f, ui.FadeToBlack(false));
        Assert.False(black.IsShown);

        Object.Destroy(ui.gameObject);
        // One frame after the UI3D object is destroyed, its static Instance is expected to be
        // cleared.
        Host.Frame();
        Assert.Null(UI3D.Instance);
    }

    [Fact]
    public void ASubtitleIsShownInItsMenuAndHiddenWhenItsClipEndsAndNoLongChineseTextIsLost()
    {
        new GameObject("Language").AddComponent<LanguageManager>();
        Subtitle subtitle = new GameObject("Subtitle").AddComponent<Subtitle>();
        Scene.Build("UI2D", a_object => Host.Set(a_object.AddComponent<UI2D>(), "m_subtitle", subtitle));
        Menu menu = Scene.AddMenu("PlayMenu");
        Transition panel = null;
        UILabel label = null;
        GameObject subtitlePanel = Scene.Build("SubtitlePanel", a_object =>
        {
            panel = a_object.AddComponent<Transition>();
            Host.Set(panel, "m_auto", true);
            label = a_object.AddComponent<UILabel>();
            UISubtitle ui = a_object.AddComponent<UISubtitle>();
            Host.Set(ui, "m_transition", panel);
            Host.Set(ui, "m_label", label);
        }, menu.transform);
        AudioSource voice = new GameObject("Voice").AddComponent<AudioSource>();
        // A clip of 120 samples at 60 Hz lasts 2 seconds, so 125 frames are enough for it to end
        // and the subtitle to hide.
        voice.clip = AudioClip.Create("line", 120, 1, 60, false);
        StringLibrary library = new StringLibrary(new Dictionary<string, string> { { "line", "The road goes on." } });

        m_menuManager.Push(menu);
        // The auto panel stays hidden after the menu is pushed until Show is called.
        Assert.False(panel.IsShown);
        subtitle.Show(new StringLink { Key = "line" }, library, voice);
        Assert.True(panel.IsShown);
        Assert.Equal("The road goes on.", label.text);
        Assert.True(subtitle.SubtitleInProgress);

        Host.Run(125);
        Assert.False(subtitle.SubtitleInProgress);
        Assert.False(panel.IsShown);
        // Fifty characters plus a full stop are split for "zh". Joining the pieces must still
        // contain the whole line, so no text is dropped.
        string chinese = new string('路', 50) + "。";
        Assert.Contains(chinese, string.Join(string.Empty, Subtitle.SplitText(chinese, "zh")));
    }

    [Fact]
    public void TheSubtitleToggleFollowsShowSubsOnLeftAndRight()
    {
        Menu menu = Scene.AddMenu("Options");
        UISelectable toggle = AddSelectables(menu, "Subtitles")[0];
        UILabel label = Scene.AddLabel(toggle.gameObject);
        SubtitleToggle subtitleToggle = toggle.gameObject.AddComponent<SubtitleToggle>();
        Host.Set(subtitleToggle, "m_label", label);
        Host.Set(subtitleToggle, "m_onString", new StringLink { Key = "setting_on" });
        Host.Set(subtitleToggle, "m_offString", new StringLink { Key = "setting_off" });
        m_menuManager.Push(menu);
        Host.Frame();
        // Subtitles start on, so the label reads "On" after one frame.
        Assert.Equal("On", label.text);

        // Right turns subtitles off, left turns them back on, and Action1 flips the current value.
        Scene.Press(InputControlType.DPadRight);
        Assert.False(m_uiManager.ShowSubs);
        Assert.Equal("Off", label.text);
        Scene.Press(InputControlType.DPadLeft);
        Assert.True(m_uiManager.ShowSubs);
        Scene.Press(InputControlType.Action1);
        Assert.False(m_uiManager.ShowSubs);
    }

    [Fact]
    public void TheKeyDataToggleSavesItsDefaultThenEachFlip()
    {
        Menu menu = Scene.AddMenu("Options");
        UISelectable toggle = AddSelectables(menu, "Colourblind")[0];
        UIProfileKeyDataToggle keyToggle = toggle.gameObject.AddComponent<UIProfileKeyDataToggle>();
        Host.Set(keyToggle, "m_valueLabel", Scene.AddLabel(toggle.gameObject));
        Host.Set(keyToggle, "m_onString", new StringLink { Key = "setting_on" });
        Host.Set(keyToggle, "m_offString", new StringLink { Key = "setting_off" });
        Host.Set(keyToggle, "m_valueKey", ColorblindMapping.Key);
        Host.Set(keyToggle, "m_defaultValue", false);
        m_menuManager.Push(menu);
        Host.Frame();
        // After pushing the menu and one frame, slot0.json exists, which means the default value
        // has been saved.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "slot0.json")));

        Scene.Press(InputControlType.DPadLeft);
        Assert.Equal("On", toggle.GetComponent<UILabel>().text);
        // The profile manager is destroyed and then added again, so the key value is read back
        // from the saved file.
        Object.Destroy(ProfileManager.Instance.gameObject);
        Host.Frame();
        Scene.AddProfile();
        // The flipped toggle is stored as the integer 1 under the colourblind key.
        Assert.Equal(1, ProfileManager.Instance.Profile.KeyData.GetInt(ColorblindMapping.Key, 0));

        ColorblindMapping mapping = new ColorblindMapping();
        Host.Set(mapping, "m_colorblindColor", Color.yellow);
        UIWidget widget = Scene.Build("Marker", a_object =>
        {
            a_object.AddComponent<UIWidget>();
            Host.Set(a_object.AddComponent<UIWidgetColorblindController>(), "m_colorMapping", mapping);
        }).GetComponent<UIWidget>();
        // With the key now 1, the controller is expected to give the widget the mapping's
        // colourblind colour.
        Assert.Equal(Color.yellow, widget.color);
    }

    [Fact]
    public void SetLabelTextFormatsAKnownKeyClearsAnUnknownOneAndShowsTheKeyWithoutALocaliser()
    {
        UILabel label = Scene.AddLabel(new GameObject("Gold"));
        UILabel bare = new GameObject("Bare").AddComponent<UILabel>();

        // "stat_gain" formats 5 and "Gold" as "+5 Gold"; AppendText adds the "stat_gold" text onto
        // the end. An unknown key clears the label, and a label not built through Scene.AddLabel
        // shows the key itself.
        UIUtils.SetLabelText(label, new StringLink { Key = "stat_gain" }, 5, "Gold");
        Assert.Equal("+5 Gold", label.text);
        UIUtils.AppendText(label, new StringLink { Key = "stat_gold" }, null);
        Assert.Equal("+5 GoldGold", label.text);
        UIUtils.SetLabelText(label, new StringLink { Key = "missing" });
        Assert.Equal(string.Empty, label.text);
        UIUtils.SetLabelText(bare, new StringLink { Key = "stat_gold" });
        Assert.Equal("stat_gold", bare.text);
    }

    [Fact]
    public void TheSelectionScaleTweensToItsHoverScaleAndSnapsWithoutADuration()
    {
        UISelectable selectable = null;
        GameObject button = Scene.Build("Button", a_object =>
        {
            selectable = a_object.AddComponent<UISelectable>();
            UISelectionScale scale = a_object.AddComponent<UISelectionScale>();
            Host.Set(scale, "m_target", a_object.transform);
            // The hover tween has no duration set, unlike the unhover, whose duration of 0 makes
            // it snap at once.
            Host.Set(scale, "m_hover", new UISelectionScale.TweenData { To = new Vector3(2f, 2f, 2f) });
            Host.Set(scale, "m_unhover", new UISelectionScale.TweenData { To = Vector3.one, Duration = 0f });
        });

        selectable.Hover(true);
        Host.Run(3);
        // After 3 frames the scale is partway between 1 and 2, and after 7 frames it has reached 2
        // exactly.
        Assert.InRange(button.transform.localScale.x, 1.01f, 1.99f);
        Host.Run(4);
        Assert.Equal(2f, button.transform.localScale.x);
        selectable.Hover(false);
        Assert.Equal(1f, button.transform.localScale.x);
    }

    [Fact]
    public void TheSwitchedMaterialReplacesTheWidgetsOnStart()
    {
        Material material = new Material((Shader)null);
        UIWidget widget = Scene.Build("Glow", a_object =>
        {
            // The widget starts with its own material; one frame runs Start, which swaps in the
            // shared instance.
            a_object.AddComponent<UIWidget>().material = new Material((Shader)null);
            Host.Set(a_object.AddComponent<SwitchWidgetMaterial>(), "m_material", material);
        }).GetComponent<UIWidget>();

        Host.Frame();
        Assert.Same(material, widget.material);
    }
}
