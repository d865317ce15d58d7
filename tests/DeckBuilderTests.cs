/*
 * Checks the deck builder's info panels and filter bar in a scripted UI scene. The constructor
 * builds the menu, UI and input managers, a string library, a colour scheme and both info panels
 * wired to a DeckBuilderDeckInfoManager. It then wakes the menu for one frame so both panels start
 * hidden. Tests pick a mode with ShowIn, which writes the deck builder's active mode and pushes
 * the menu, and read the panels' private labels through reflection. The filter bar tests build a
 * bar from prefabs, give it filters through Init and page it with scripted pad presses.
 */
using System.Collections.Generic;
using System.Reflection;
using InControl;
using UnityEngine;
using Xunit;

public class DeckBuilderTests
{
    /// <summary>
    /// One highlight colour serves as both the "#PTS" text colour and the rarity limit highlight,
    /// so assertions can compare against either.
    /// </summary>
    private static readonly Color s_highlight = Color.yellow;

    private readonly MenuManager m_menuManager;
    private readonly Transform m_prefabs;
    private readonly Menu m_menu;
    private readonly DeckBuilder m_deckBuilder;
    private readonly DeckBuilderDeckInfoBasic m_basic;
    private readonly DeckBuilderDeckInfoCompanion m_companion;

    public DeckBuilderTests()
    {
        Host.Reset();
        // Each test starts from a fresh data path and attaches the scripted device, so menus and
        // paging take their input from Scene.Press.
        Scene.FreshDataPath();
        InControl.InputManager.AttachDevice(Scene.Device);
        m_menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
        new GameObject("UIManager").AddComponent<UIManager>();
        new GameObject("UIInputManager").AddComponent<UIInputManager>();
        new GameObject("InputManager").AddComponent<Fentera.InputManager>();
        // The profile gives ProfileManager.Instance.Profile somewhere to record the runs played in
        // the companion test.
        Scene.AddProfile();
        Scene.Build("UI2D", a_object =>
        {
            UIColourScheme scheme = a_object.AddComponent<UIColourScheme>();
            // The scheme maps the "#PTS" key to the highlight colour, which the companion panel's
            // score icon is expected to take.
            Host.Set(scheme, "m_textColours", new List<UIColourScheme.TextColour> { new UIColourScheme.TextColour { Key = "#PTS", Colour = s_highlight } });
            Host.Set(a_object.AddComponent<UI2D>(), "m_colourScheme", scheme);
        });
        GlobalStringLibrary library = new GameObject("GlobalStringLibrary").AddComponent<GlobalStringLibrary>();
        // The locale's values are listed in the same order as the entries, and the rarity labels
        // are expected to read Platinum and Brimstone.
        library.Entries.Add(new GlobalStringLibrary.Entry { Key = "rarity_platinum" });
        library.Entries.Add(new GlobalStringLibrary.Entry { Key = "rarity_brimstone" });
        library.Locales.Add(new Locale { Values = { "Platinum", "Brimstone" } });
        // Card and AI prefabs hang under this inactive object so they never run on their own.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        m_prefabs = prefabs.transform;

        m_menu = Scene.AddMenu("DeckBuilderMenu");
        // Each panel gets a label for every text field it writes. The basic panel also gets the
        // limit string links and the default and highlight colours for its rarity limit labels.
        m_basic = Scene.Build("Basic", a_object =>
        {
            DeckBuilderDeckInfoBasic info = a_object.AddComponent<DeckBuilderDeckInfoBasic>();
            foreach (string field in new[] { "m_title", "m_counter", "m_description", "m_platinumLimitLabel", "m_brimstoneLimitLabel" })
            {
                Host.Set(info, field, Scene.AddLabel(new GameObject(field)));
            }
            Host.Set(info, "m_rarityLimitStringLink", new StringLink { Key = "deck_rarity_limit" });
            Host.Set(info, "m_rarityNoLimitLink", new StringLink { Key = "deck_rarity_nolimit" });
            Host.Set(info, "m_limitLabelDefaultColour", Color.white);
            Host.Set(info, "m_limitLabelHighlightColour", s_highlight);
        }, m_menu.transform).GetComponent<DeckBuilderDeckInfoBasic>();
        m_companion = Scene.Build("Companion", a_object =>
        {
            DeckBuilderDeckInfoCompanion info = a_object.AddComponent<DeckBuilderDeckInfoCompanion>();
            Host.Set(info, "m_table", a_object.AddComponent<UITable>());
            foreach (string field in new[] { "m_title", "m_description", "m_name", "m_highScoreLabel", "m_attemptsLabel" })
            {
                Host.Set(info, field, Scene.AddLabel(new GameObject(field)));
            }
            Host.Set(info, "m_highScorePivot", new GameObject("HighScore"));
            Host.Set(info, "m_highScoreIcon", new GameObject("Icon").AddComponent<UISprite>());
            Host.Set(info, "m_attemptsStringLink", new StringLink { Key = "deck_attempts" });
        }, m_menu.transform).GetComponent<DeckBuilderDeckInfoCompanion>();
        // The info manager switches between the two panels on this menu.
        DeckBuilderDeckInfoManager infos = m_menu.gameObject.AddComponent<DeckBuilderDeckInfoManager>();
        Host.Set(infos, "m_menu", m_menu);
        Host.Set(infos, "m_basic", m_basic);
        Host.Set(infos, "m_companion", m_companion);
        m_deckBuilder = new GameObject("DeckBuilder").AddComponent<DeckBuilder>();
        // Awake for a frame as its scene loads it, so the manager hides both panels before any show.
        m_menu.gameObject.SetActive(true);
        Host.Frame();
        m_menu.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each mode gets its own CardContainer as its source, a card limit of 30 and the given rarity
    /// rules. With no rules, no rarity has a limit.
    /// </summary>
    private T AddMode<T>(params Dungeon.CardRarityRule[] a_rules) where T : DeckBuilderMode
    {
        return Scene.Build(typeof(T).Name, a_object =>
        {
            T mode = a_object.AddComponent<T>();
            Host.Set(mode, "m_source", a_object.AddComponent<CardContainer>());
            Host.Set(mode, "m_cardLimit", 30);
            Host.Set(mode, "m_rarityRules", new List<Dungeon.CardRarityRule>(a_rules));
        }).GetComponent<T>();
    }

    /// <summary>
    /// Cards are built under the inactive prefabs with an id, a rarity and a selectable that can be
    /// hovered.
    /// </summary>
    private T AddCard<T>(string a_id, CardRarity a_rarity = CardRarity.Common) where T : Card
    {
        return Scene.Build(a_id, a_object =>
        {
            Host.Set(a_object.AddComponent<T>(), "m_id", a_id);
            Host.Set(a_object.GetComponent<T>(), "m_rarity", a_rarity);
            a_object.AddComponent<UISelectable>();
        }, m_prefabs).GetComponent<T>();
    }

    /// <summary>
    /// Returns the container set as the mode's source, which is where Card.Create puts the cards a
    /// test adds.
    /// </summary>
    private static CardContainer Deck(DeckBuilderMode a_mode)
    {
        return a_mode.GetComponent<CardContainer>();
    }

    /// <summary>
    /// Shows the deck builder's menu in the mode, then hides it.
    /// </summary>
    private void ShowIn(DeckBuilderMode a_mode, bool a_hide = true)
    {
        // The active mode is written directly before the menu is pushed, and a frame runs so the
        // matching panel updates. Passing false leaves the menu open so later changes can be
        // checked while it is shown.
        Host.Set(m_deckBuilder, "m_activeMode", a_mode);
        Assert.True(m_menuManager.Push(m_menu));
        Host.Frame();
        if (a_hide)
        {
            Assert.True(m_menuManager.Pop());
            Host.Frame();
        }
    }

    private static T Field<T>(object a_target, string a_field)
    {
        // GetField with these flags finds only non-public fields declared on the runtime type
        // itself, not private fields of base classes. A missing name makes GetValue throw a
        // NullReferenceException.
        return (T)a_target.GetType().GetField(a_field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_target);
    }

    private static UILabel Label(Component a_info, string a_field)
    {
        return Field<UILabel>(a_info, a_field);
    }

    [Fact]
    public void TheDeckInfoManagerShowsThePanelOfTheActiveModeAndHidesTheOther()
    {
        // The constructor's one-frame wake left both panels hidden before any mode was shown.
        Assert.False(m_basic.gameObject.activeSelf);
        Assert.False(m_companion.gameObject.activeSelf);

        ShowIn(AddMode<DeckBuilderMode>(), false);
        Assert.True(m_basic.gameObject.activeInHierarchy);
        Assert.False(m_companion.gameObject.activeSelf);
        Assert.True(m_menuManager.Pop());
        Host.Frame();
        // A second basic mode with a limit of 40 and an empty deck shows "0/40", so the counter
        // follows whichever mode is active.
        DeckBuilderMode other = AddMode<DeckBuilderMode>();
        Host.Set(other, "m_cardLimit", 40);
        ShowIn(other);
        Assert.Equal("0/40", Label(m_basic, "m_counter").text);

        // A CardManager is created before the companion mode is shown.
        new GameObject("CardManager").AddComponent<CardManager>();
        ShowIn(AddMode<CompanionDeckBuilderMode>(), false);
        Assert.True(m_companion.gameObject.activeInHierarchy);
        Assert.False(m_basic.gameObject.activeSelf);
    }

    [Fact]
    public void TheBasicPanelCountsTheDeckAgainstItsLimitsAndHighlightsTheHoveredRarity()
    {
        // Only platinum has a rule, with a limit of 2, so brimstone reads unlimited. The deck
        // holds one common and one platinum card, so the counter reads 2/30 and platinum reads
        // 1/2.
        DeckBuilderMode mode = AddMode<DeckBuilderMode>(new Dungeon.CardRarityRule { Rarity = CardRarity.Platinum, Limit = 2 });
        Card.Create(AddCard<Card>("Sword"), Deck(mode), true);
        Card crown = Card.Create(AddCard<Card>("Crown", CardRarity.Platinum), Deck(mode), true);

        ShowIn(mode, false);
        Assert.Equal("2/30", Label(m_basic, "m_counter").text);
        Assert.Equal("Platinum 1/2", Label(m_basic, "m_platinumLimitLabel").text);
        Assert.Equal("Brimstone unlimited", Label(m_basic, "m_brimstoneLimitLabel").text);

        // With the menu still open, adding a second platinum card updates the labels to 3/30 and
        // 2/2.
        Card.Create(AddCard<Card>("Ring", CardRarity.Platinum), Deck(mode), true);
        Assert.Equal("3/30", Label(m_basic, "m_counter").text);
        Assert.Equal("Platinum 2/2", Label(m_basic, "m_platinumLimitLabel").text);

        // Hovering a platinum card highlights only the platinum limit label, and ending the hover
        // restores the default white.
        crown.Selectable.Hover(true);
        Assert.Equal(s_highlight, Label(m_basic, "m_platinumLimitLabel").color);
        Assert.Equal(Color.white, Label(m_basic, "m_brimstoneLimitLabel").color);
        crown.Selectable.Hover(false);
        Assert.Equal(Color.white, Label(m_basic, "m_platinumLimitLabel").color);
    }

    [Fact]
    public void TheCompanionPanelShowsTheCompanionAndTheBestScoreOfItsRuns()
    {
        // The scored challenge is tied to the Trial card, and the run history gets an entry naming
        // that card.
        ChallengeCard trial = AddCard<ChallengeCard>("Trial");
        Scene.Build("Challenge", a_object =>
        {
            Host.Set(a_object.AddComponent<Challenge>(), "m_isScored", true);
            Host.Set(a_object.GetComponent<Challenge>(), "m_card", trial);
        });
        // The wolf's name comes from its local string library, so the companion panel is expected
        // to show "Wolf".
        AIRef wolfAI = Scene.Build("WolfAI", a_object =>
        {
            Host.Set(a_object.AddComponent<LocalStringLibrary>(), "m_entries", new Dictionary<string, string> { { "wolf", "Wolf" } });
            Host.Set(a_object.AddComponent<AIRef>(), "m_name", new StringLink { Key = "wolf" });
        }, m_prefabs).GetComponent<AIRef>();
        CompanionCard wolf = AddCard<CompanionCard>("Wolf");
        Host.Set(wolf, "m_primaryAIRef", wolfAI);
        Host.Set(new GameObject("CardManager").AddComponent<CardManager>(), "m_cards", new List<Card> { wolf });
        Host.Set(new GameObject("Player").AddComponent<Player>(), "m_companionCard", wolf);
        Fentera.Data.ProfileData profile = ProfileManager.Instance.Profile;
        profile.RunHistory.Add(new Fentera.Data.ScoreData { ChallengeCard = "Trial" });
        // Two runs are played as the wolf, scoring 50 and then 20. Each run is saved and offered
        // as a high score, so the best score shown is 50 and two attempts are counted.
        foreach (int value in new[] { 50, 20 })
        {
            Player.Instance.Init();
            Player.Instance.AddScore(ScoreCategoryEnum.Generic, "Wolf", value, false, null, () => { });
            ScoreUtils.SaveRun(profile, Player.Instance.RunScore);
            ScoreUtils.TrySetHighScore(profile, Player.Instance.RunScore);
        }
        CompanionDeckBuilderMode mode = AddMode<CompanionDeckBuilderMode>();
        Card companion = Card.Create(wolf, Deck(mode), true);

        ShowIn(mode, false);
        Assert.Equal("Wolf", Label(m_companion, "m_name").text);
        // The high score is wrapped in colour markup for the "#PTS" key, and the icon takes that
        // key's highlight colour.
        Assert.Equal("[c][#PTS]50[-][/c]", Label(m_companion, "m_highScoreLabel").text);
        Assert.Equal("Attempts: 2", Label(m_companion, "m_attemptsLabel").text);
        Assert.Equal(s_highlight, Field<UISprite>(m_companion, "m_highScoreIcon").color);

        // Discarding the companion into another mode's container empties the panel: the name label
        // is disabled and the high score pivot is hidden.
        Card.Discard(companion, AddMode<DeckBuilderMode>().GetComponent<CardContainer>(), null);
        Assert.False(Label(m_companion, "m_name").enabled);
        Assert.False(Field<GameObject>(m_companion, "m_highScorePivot").activeSelf);
    }

    [Fact]
    public void ThePanelAlreadyShownIsNotShownAgainSoItsHandlersAreNotDoubled()
    {
        // The basic mode is shown and hidden twice, then the companion mode is shown, so the basic
        // panel ends hidden.
        new GameObject("CardManager").AddComponent<CardManager>();
        DeckBuilderMode mode = AddMode<DeckBuilderMode>();
        Card crown = Card.Create(AddCard<Card>("Crown", CardRarity.Platinum), Deck(mode), true);
        ShowIn(mode);
        ShowIn(mode);
        ShowIn(AddMode<CompanionDeckBuilderMode>());

        // The platinum label is expected to stay white on hover, which the test takes to mean no
        // hover handler from the repeated showings is left behind.
        crown.Selectable.Hover(true);
        Assert.Equal(Color.white, Label(m_basic, "m_platinumLimitLabel").color);
    }

    /// <summary>
    /// A filter bar under the underline, 600 wide, with its bumpers on the left and right buttons,
    /// made for the filters of the given names.
    /// </summary>
    private DeckBuilderFilterBar AddFilterBar(params string[] a_filters)
    {
        // The bar's parts are built as children or prefabs and wired by field name. One frame lets
        // them start before Init makes the tabs.
        DeckBuilderFilterBar bar = Scene.Build("FilterBar", a_object =>
        {
            DeckBuilderFilterBar filterBar = a_object.AddComponent<DeckBuilderFilterBar>();
            Host.Set(filterBar, "m_transition", a_object.AddComponent<Transition>());
            Host.Set(filterBar, "m_controlSet", Scene.Build("Bumpers", a_set =>
            {
                DeckBuilderFilterBarControlSet set = a_set.AddComponent<DeckBuilderFilterBarControlSet>();
                Host.Set(set, "m_leftButton", Scene.Build("Left", a_button => Host.Set(a_button.AddComponent<NavBarButton>(), "m_button", InputButton.Left), a_set.transform).GetComponent<NavBarButton>());
                Host.Set(set, "m_rightButton", Scene.Build("Right", a_button => Host.Set(a_button.AddComponent<NavBarButton>(), "m_button", InputButton.Right), a_set.transform).GetComponent<NavBarButton>());
            }, a_object.transform).GetComponent<DeckBuilderFilterBarControlSet>());
            Host.Set(filterBar, "m_buttonPrefab", Scene.Build("FilterButton", a_button =>
            {
                DeckBuilderFilterButton button = a_button.AddComponent<DeckBuilderFilterButton>();
                Host.Set(button, "m_label", Scene.AddLabel(a_button));
                Host.Set(button, "m_selectable", a_button.AddComponent<UISelectable>());
                Host.Set(button, "m_active", Scene.Build("Active", a_active => { }, a_button.transform));
            }, m_prefabs).GetComponent<DeckBuilderFilterButton>());
            Host.Set(filterBar, "m_dividerPrefab", Scene.Build("Divider", a_divider => { }, m_prefabs));
            Host.Set(filterBar, "m_grid", Scene.Build("Grid", a_grid => Host.Set(a_grid.AddComponent<UIGrid>(), "m_horizontal", true), a_object.transform).GetComponent<UIGrid>());
            Host.Set(filterBar, "m_selectableGroup", a_object.AddComponent<UISelectableGroup>());
            // The underline width of 600 sets the tab spacing: three filters give 600 / 3 = 200,
            // so the tabs sit at x 0, 200 and 400.
            Host.Set(filterBar, "m_underline", Scene.Build("Underline", a_line => Host.Set(a_line.AddComponent<UISprite>(), "m_width", 600), a_object.transform).GetComponent<UISprite>());
        }).GetComponent<DeckBuilderFilterBar>();
        Host.Frame();
        bar.Init(Filters(a_filters));
        return bar;
    }

    private static List<DeckBuilderFilter> Filters(params string[] a_names)
    {
        // Each name becomes a filter whose name link uses it as the string key. No names give an
        // empty list, which hides the bar.
        return new List<string>(a_names).ConvertAll(a_name =>
        {
            DeckBuilderFilter filter = new DeckBuilderFilter();
            Host.Set(filter, "m_name", new StringLink { Key = a_name });
            return filter;
        });
    }

    [Fact]
    public void TheFilterBarMakesATabForEachFilterAndPagesWithoutWrapping()
    {
        DeckBuilderFilterBar bar = AddFilterBar("stat_gold", "stat_food", "stat_fame");
        List<int> selected = new List<int>();
        bar.OnFilterSelected = selected.Add;
        Assert.True(bar.IsVisible);

        DeckBuilderFilterButton[] buttons = bar.GetComponentsInChildren<DeckBuilderFilterButton>(true);
        // The stat keys are expected to read Gold, Food and Fame.
        Assert.Equal(new[] { "Gold", "Food", "Fame" }, System.Array.ConvertAll(buttons, a_button => a_button.Label.text));
        Assert.Equal(new[] { 0f, 200f, 400f }, System.Array.ConvertAll(buttons, a_button => a_button.transform.localPosition.x));

        // The bar starts at index -1. Four presses right select 0, 1 and 2, and the fourth does
        // nothing at the end. Three presses left select 1 and 0, and the third does nothing at the
        // start, giving five selections in all.
        foreach (InputControlType control in new[] { InputControlType.DPadRight, InputControlType.DPadRight, InputControlType.DPadRight, InputControlType.DPadRight, InputControlType.DPadLeft, InputControlType.DPadLeft, InputControlType.DPadLeft })
        {
            Scene.Press(control);
        }
        Assert.Equal(new[] { 0, 1, 2, 1, 0 }, selected);
        // Only the selected tab's active marker is shown.
        Assert.True(Field<GameObject>(buttons[0], "m_active").activeSelf);
        Assert.False(Field<GameObject>(buttons[2], "m_active").activeSelf);

        // Calling Init again with no filters hides the bar and removes every tab.
        bar.Init(Filters());
        Assert.False(bar.IsVisible);
        Assert.Empty(bar.GetComponentsInChildren<DeckBuilderFilterButton>(true));
    }

    [Fact]
    public void TheFilterBarIgnoresPagingWhileInputIsNotAllowed()
    {
        DeckBuilderFilterBar bar = AddFilterBar("stat_gold", "stat_food");
        // With input off, a press leaves the index at -1. Once input is back, the same press
        // selects the first tab.
        bar.AllowInput = false;
        Scene.Press(InputControlType.DPadRight);
        Assert.Equal(-1, bar.ActiveIndex);
        bar.AllowInput = true;
        Scene.Press(InputControlType.DPadRight);
        Assert.Equal(0, bar.ActiveIndex);
    }

    [Fact]
    public void FromTheKeyboardTheFilterBarHidesItsBumpersAndDoesNotPage()
    {
        DeckBuilderFilterBar bar = AddFilterBar("stat_gold", "stat_food");
        GameObject bumpers = Field<DeckBuilderFilterBarControlSet>(bar, "m_controlSet").gameObject;
        Assert.True(bumpers.activeSelf);

        // Attaching a device of class Unknown hides the bumpers at once, and a d-pad press from it
        // does not page.
        InputDevice keyboard = new InputDevice(InputDeviceClass.Unknown);
        InControl.InputManager.AttachDevice(keyboard);
        // The device is detached in finally, even if an assertion throws, and the bumpers show
        // again once it is gone.
        try
        {
            Assert.False(bumpers.activeSelf);
            keyboard.GetControl(InputControlType.DPadRight).UpdateWithState(true);
            Host.Frame();
            Assert.Equal(-1, bar.ActiveIndex);
        }
        finally
        {
            InControl.InputManager.DetachDevice(keyboard);
        }
        Assert.True(bumpers.activeSelf);
    }
}
