/*
 * Exercises the Twitch integration in a scene rebuilt for every test: the config dialog, logging
 * in, chat-driven gift and chance votes, the message banner, vote shares on cards, and boss names
 * offered in chat. The constructor resets the host and seeds Unity's random generator so that
 * boss-name draws repeat from run to run. It also builds the menu, the string library and a
 * TwitchManager whose gift handler and dialog prefab are wired through Host.Set on private fields.
 * Helpers post chat lines, press UI parts and connect, and each then advances one frame so the
 * manager handles the input before a test asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentera.Data;
using InControl;
using UnityEngine;
using Xunit;

public class TwitchTests
{
    /// <summary>
    /// Inactive container for the prefab templates, so objects built under it are inactive rather
    /// than acting as live scene objects.
    /// </summary>
    private readonly GameObject m_prefabs;
    private readonly TwitchManager m_manager;
    private readonly string m_dataPath;

    public TwitchTests()
    {
        Host.Reset();
        UnityEngine.Random.InitState(5);
        // Each test gets an empty data folder; the username test later reads slot0.json from it.
        m_dataPath = Scene.FreshDataPath();
        Scene.AddProfile();
        m_prefabs = new GameObject("Prefabs");
        m_prefabs.SetActive(false);
        new GameObject("UIInputManager").AddComponent<UIInputManager>();
        Scene.Build("MenuManager", a_object => Host.Set(a_object.AddComponent<MenuManager>(), "m_dialogueRoot", new GameObject("Dialogues").transform));
        Scene.Build("Strings", a_object =>
        {
            GlobalStringLibrary library = a_object.AddComponent<GlobalStringLibrary>();
            // One entry, whose key is the one BossNames is given for the chat-offered name; each
            // locale holds one empty value at index 0, which the bossname test expects to be
            // replaced in every language.
            library.Entries.Add(new GlobalStringLibrary.Entry { Key = "boss_twitch" });
            library.Locales.Add(new Locale { Language = "en", Values = { "" } });
            library.Locales.Add(new Locale { Language = "fr", Values = { "" } });
        });
        m_manager = Scene.Build("TwitchManager", a_object =>
        {
            TwitchManager manager = a_object.AddComponent<TwitchManager>();
            TwitchGiftHandler gifts = a_object.AddComponent<TwitchGiftHandler>();
            // Gift votes start after two chat lines and last one second; the three options tie the
            // heal, gold and feast commands to a keyword and an amount.
            Host.Set(gifts, "m_giftInterval", 2);
            Host.Set(gifts, "m_voteDuration", 1f);
            Host.Set(gifts, "m_options", new[] { Gift(Keyword.Health, 3, "heal"), Gift(Keyword.Gold, 2, "gold"), Gift(Keyword.Food, -1, "feast") });
            Host.Set(manager, "m_giftHandler", gifts);
            Host.Set(manager, "m_messageDuration", 1f);
            Host.Set(manager, "m_configUIPrefab", ConfigPrefab());
        }).GetComponent<TwitchManager>();
    }

    private static TwitchGiftHandler.Option Gift(Keyword a_keyword, int a_amount, string a_command)
    {
        return new TwitchGiftHandler.Option { Keyword = a_keyword, Amount = a_amount, Command = a_command };
    }

    /// <summary>
    /// Finds a descendant by object name, inactive ones included; First throws when nothing
    /// matches, so a wrong name fails the test instead of yielding null.
    /// </summary>
    private static T Child<T>(Component a_parent, string a_name) where T : Component
    {
        return a_parent.GetComponentsInChildren<T>(true).First(a_part => a_part.name == a_name);
    }

    private static GameObject Add(string a_name, Transform a_parent)
    {
        GameObject gameObject = new GameObject(a_name);
        gameObject.transform.parent = a_parent;
        return gameObject;
    }

    /// <summary>
    /// Builds the dialog prefab by hand, giving every serialized reference a child object named
    /// after its field so tests can fetch parts with Child. Fields ending in Input are stored as a
    /// LabelInput with its own UILabel, and the rest as UISelectable. Every part joins one
    /// selectable group, which the dialog holds both as its selectable group and as its menu group.
    /// </summary>
    private UITwitchConfig ConfigPrefab()
    {
        UITwitchConfig config = Add("TwitchConfig", m_prefabs.transform).AddComponent<UITwitchConfig>();
        Host.Set(config, "m_priority", MenuManager.StackPriority.Dialogue);
        UISelectableGroup group = config.gameObject.AddComponent<UISelectableGroup>();
        Host.Set(config, "m_selectableGroup", group);
        Host.Set(config, "m_group", group);
        foreach (string field in new[] { "m_usernameInput", "m_oauthInput", "m_oauthLink", "m_connect", "m_encounterVoting", "m_chanceVoting", "m_giftVoting", "m_adventureVoting", "m_bossNaming", "m_ok" })
        {
            GameObject part = Add(field, config.transform);
            group.Add(part.AddComponent<UISelectable>());
            Host.Set(config, field, field.EndsWith("Input") ? (object)part.AddComponent<LabelInput>() : part.GetComponent<UISelectable>());
            if (field.EndsWith("Input"))
            {
                Host.Set(part.GetComponent<LabelInput>(), "m_label", part.AddComponent<UILabel>());
            }
        }
        // Check sprites for each toggle plus one sprite per connection state; the connect test
        // expects exactly one state sprite to be active at a time.
        foreach (string field in new[] { "m_connectCheckSprite", "m_connectDisconnectedSprite", "m_connectConnectingSprite", "m_connectConnectedSprite", "m_encounterVotingCheckSprite", "m_chanceVotingCheckSprite", "m_giftVotingCheckSprite", "m_adventureVotingCheckSprite", "m_bossNamingCheckSprite" })
        {
            Host.Set(config, field, Add(field, config.transform).AddComponent<UISprite>());
        }
        return config;
    }

    /// <summary>
    /// Hovers the part so it holds the selection, then presses the confirm action on it.
    /// </summary>
    private static void Press(Component a_part)
    {
        UISelection.TryHover(a_part.GetComponent<UISelectable>());
        Scene.Press(InputControlType.Action1);
    }

    /// <summary>
    /// Posts a chat line and advances one frame so the manager reads it before the caller asserts.
    /// </summary>
    private static void Post(string a_viewer, string a_text)
    {
        TwitchChatService.Post(a_viewer, a_text);
        Host.Frame();
    }

    /// <summary>
    /// Logs in with fixed credentials and gives the manager one frame to connect; every test that
    /// relies on chat calls this first.
    /// </summary>
    private void Connect()
    {
        m_manager.Username = "Streamer";
        m_manager.OAuth = "oauth:abc";
        m_manager.Connect();
        Host.Frame();
    }

    /// <summary>
    /// Transition with its private m_auto flag set; the overlay and banner tests read its IsShown.
    /// </summary>
    private static Transition AutoTransition(GameObject a_object)
    {
        Transition transition = a_object.AddComponent<Transition>();
        Host.Set(transition, "m_auto", true);
        return transition;
    }

    /// <summary>
    /// Builds a gift row whose labels and sprites are named after their fields. The keyword sprite
    /// table maps each keyword to icon_ plus its name, so Gold gives icon_Gold. A null parent
    /// leaves the row at the scene root.
    /// </summary>
    private static UITwitchGiftOption Row(Transform a_parent)
    {
        GameObject row = Add("Row", a_parent);
        UITwitchGiftOption option = row.AddComponent<UITwitchGiftOption>();
        foreach (string field in new[] { "m_name", "m_votes", "m_typeLabel" })
        {
            Host.Set(option, field, Add(field, row.transform).AddComponent<UILabel>());
        }
        Host.Set(option, "m_typeBackground", Add("m_typeBackground", row.transform).AddComponent<UISprite>());
        Host.Set(option, "m_typeIcon", Add("m_typeIcon", row.transform).AddComponent<UISprite>());
        Host.Set(option, "m_typeIconKeywordSprites", new[] { Keyword.Health, Keyword.Gold, Keyword.Food }.Select(a_keyword => new UITwitchGiftOption.KeywordSprite { Keyword = a_keyword, Sprite = "icon_" + a_keyword }).ToArray());
        return option;
    }

    /// <summary>
    /// Builds a creature with three name groups (A, B, C), each holding the same names; each pair
    /// uses the name as the short key and the name plus " the Long" as the long key.
    /// </summary>
    private static BossNames.Creature Creature(CreatureType a_type, params string[] a_names)
    {
        BossNames.Group[] groups = new BossNames.Group[3];
        for (int i = 0; i < groups.Length; ++i)
        {
            groups[i] = new BossNames.Group();
            Host.Set(groups[i], "m_namePairs", a_names.Select(a_name => new BossNames.Pair { ShortName = new StringLink { Key = a_name }, LongName = new StringLink { Key = a_name + " the Long" } }).ToArray());
        }
        return new BossNames.Creature { CreatureType = a_type, GroupA = groups[0], GroupB = groups[1], GroupC = groups[2] };
    }

    private static BossNames AddBossNames(params BossNames.Creature[] a_creatures)
    {
        return Scene.Build("BossNames", a_object =>
        {
            BossNames names = a_object.AddComponent<BossNames>();
            Host.Set(names, "m_creatures", a_creatures);
            Host.Set(names, "m_twitchBossName", new StringLink { Key = "boss_twitch" });
        }).GetComponent<BossNames>();
    }

    /// <summary>
    /// Draws from group 0 and returns only the short name's key.
    /// </summary>
    private static string Draw(BossNames a_names, CreatureType a_type)
    {
        StringLink shortName, longName;
        a_names.GetCreatureName(a_type, 0, out shortName, out longName);
        return shortName.Key;
    }

    [Fact]
    public void TheDialogSavesASubmittedUsernameAndPutsBackACancelledOne()
    {
        UITwitchConfig config = UITwitchConfig.Show();
        LabelInput username = Child<LabelInput>(config, "m_usernameInput");
        // The first press starts editing and the second submits Streamer; the third reopens
        // editing so that Other can be typed and then cancelled with Action2.
        Press(username);
        username.value = "Streamer";
        Press(username);
        Press(username);
        username.value = "Other";
        Scene.Press(InputControlType.Action2);

        // Cancelling restores the submitted value, and only the submitted value reached the
        // manager and the profile file.
        Assert.Equal("Streamer", username.value);
        Assert.Equal("Streamer", m_manager.Username);
        string saved = File.ReadAllText(Path.Combine(m_dataPath, "slot0.json"));
        Assert.Contains("Streamer", saved);
        Assert.DoesNotContain("Other", saved);
    }

    [Fact]
    public void OKClosesTheDialogAndGivesTheSelectionBackToTheMenuBelow()
    {
        // A pause menu with a single Resume button sits under the dialog; after OK closes the
        // dialog, the next confirm press must reach Resume.
        Menu pause = Scene.AddMenu("Pause");
        UISelectableGroup group = pause.gameObject.AddComponent<UISelectableGroup>();
        Host.Set(pause, "m_group", group);
        UISelectable resume = Add("Resume", pause.transform).AddComponent<UISelectable>();
        group.Add(resume);
        int pressed = 0;
        resume.SelectAction = a_selectable => ++pressed;
        MenuManager.Instance.Push(pause);

        Press(Child<UISelectable>(UITwitchConfig.Show(), "m_ok"));
        Scene.Press(InputControlType.Action1);
        Assert.Equal(1, pressed);
    }

    [Fact]
    public void TheConnectToggleLogsInWithTheToken()
    {
        m_manager.Username = "Streamer";
        m_manager.OAuth = "oauth:abc";
        UITwitchConfig config = UITwitchConfig.Show();
        List<string> status = new List<string>();
        // Records which connect state sprite is visible at each state change; Single fails if
        // none, or more than one, of the three is active at once.
        m_manager.OnConnectionStateChanged += () => status.Add(config.GetComponentsInChildren<UISprite>().Single(a_sprite => a_sprite.name.StartsWith("m_connect") && a_sprite.name != "m_connectCheckSprite").name);
        Press(Child<UISelectable>(config, "m_connect"));
        // Connecting must come before Connected, with no other change in between.
        Assert.Equal(new[] { "m_connectConnectingSprite", "m_connectConnectedSprite" }, status);
        Assert.True(Child<UISprite>(config, "m_connectCheckSprite").gameObject.activeSelf);
    }

    [Fact]
    public void LoadingAProfileWithTwitchOnConnectsToItsChat()
    {
        m_manager.Username = "Streamer";
        m_manager.OAuth = "oauth:abc";
        // With Twitch enabled and credentials set, selecting profile 0 and running one frame must
        // be enough to connect.
        m_manager.IsEnabled = true;
        ProfileManager.Instance.SetPlayerProfile(0);
        Host.Frame();
        Assert.Equal(TwitchManager.ConnectionState.Connected, m_manager.CurrentConnectionState);
    }

    [Fact]
    public void TurningAVoteKindOffInTheDialogStopsItsRunningVote()
    {
        Connect();
        List<TwitchManager.Vote> stopped = new List<TwitchManager.Vote>();
        m_manager.OnChanceVoteStopped += stopped.Add;
        // A chance vote with a single option and no gift or card.
        TwitchManager.Vote vote = m_manager.StartVote(TwitchManager.VoteKind.Chance, new[] { new TwitchManager.VoteOption("1", null, null) });
        UITwitchConfig config = UITwitchConfig.Show();
        Press(Child<UISelectable>(config, "m_chanceVoting"));

        Assert.Equal(new[] { vote }, stopped);
        Assert.Null(m_manager.ChanceVote);
        Assert.False(Child<UISprite>(config, "m_chanceVotingCheckSprite").gameObject.activeSelf);
        // Once chance voting is off, a new chance vote is refused and StartVote returns null.
        Assert.Null(m_manager.StartVote(TwitchManager.VoteKind.Chance, vote.Options));
    }

    [Fact]
    public void ChatLinesStartAGiftVoteWhoseRowsFollowEachViewersLatestChoice()
    {
        UITwitchGift gift = Scene.Build("Gift", a_object =>
        {
            UITwitchGift overlay = a_object.AddComponent<UITwitchGift>();
            Host.Set(overlay, "m_transition", AutoTransition(a_object));
            Host.Set(overlay, "m_info", Scene.AddLabel(Add("Info", a_object.transform)));
            Host.Set(overlay, "m_table", Add("Table", a_object.transform).AddComponent<UITable>());
            Host.Set(overlay, "m_counter", Add("Counter", a_object.transform).AddComponent<UILabel>());
            Host.Set(overlay, "m_optionPrefab", Row(m_prefabs.transform));
        }).GetComponent<UITwitchGift>();
        UILabel counter = Child<UILabel>(gift, "Counter");
        Scene.AddManagers(typeof(Player));
        Connect();
        // The first line only counts toward the interval of two; the second starts the vote and
        // shows the overlay, and the counter then reads 0 / 2.
        Post("ann", "hello");
        Assert.False(gift.GetComponent<Transition>().IsShown);
        Post("bob", "hi");
        Assert.True(gift.GetComponent<Transition>().IsShown);
        Assert.Equal("0 / 2", counter.text);
        Assert.Equal("Vote for the next gift: type its name in chat", Child<UILabel>(gift, "Info").text);

        // Trace: ann and bob pick gold, cat picks heal in capitals, and then ann switches to heal;
        // dan's line matches no option. Only each viewer's latest choice counts, so heal has 2 of
        // 3 votes and gold has 1.
        Post("ann", "gold");
        Post("bob", "gold");
        Post("cat", "HEAL");
        Post("ann", "heal");
        Post("dan", "hello");
        UITwitchGiftOption[] rows = gift.GetComponentsInChildren<UITwitchGiftOption>();
        Assert.Equal(new[] { "heal", "gold", "feast" }, rows.Select(a_row => Child<UILabel>(a_row, "m_name").text));
        // 2/3 shows as 66% and 1/3 as 33%, so shares round down.
        Assert.Equal(new[] { "66%", "33%", "0%" }, rows.Select(a_row => Child<UILabel>(a_row, "m_votes").text));
        // Chat lines during a running vote don't advance the counter.
        Assert.Equal("0 / 2", counter.text);

        // Sixty frames cover the one-second vote, as the wait test in UtilsTests shows; heal wins,
        // its Health amount of 3 is applied, and the overlay hides.
        Host.Run(60);
        Assert.False(gift.GetComponent<Transition>().IsShown);
        Assert.Null(m_manager.GiftVote);
        Assert.Equal(3f, Player.Instance.Health.Get());
        Post("ann", "hello");
        // Once the vote has ended, chat lines count toward the next gift again.
        Assert.Equal("1 / 2", counter.text);
    }

    [Fact]
    public void TheBannerShowsTheManagersMessageUntilItsTimeIsUp()
    {
        UITwitchMessage banner = Scene.Build("Banner", a_object =>
        {
            Host.Set(a_object.AddComponent<UITwitchMessage>(), "m_transition", AutoTransition(a_object));
            Host.Set(a_object.GetComponent<UITwitchMessage>(), "m_label", a_object.AddComponent<UILabel>());
        }).GetComponent<UITwitchMessage>();
        Connect();

        // Connecting alone posts a message that shows the banner, and the banner hides once the
        // one-second message duration has run out.
        Assert.True(banner.GetComponent<Transition>().IsShown);
        Assert.Equal("Connected to Streamer's chat", banner.GetComponent<UILabel>().text);
        Host.Run(60);
        Assert.False(banner.GetComponent<Transition>().IsShown);
    }

    [Fact]
    public void ACardShowsItsShareOfTheChanceVoteWhileItRuns()
    {
        // Builds a card whose template child carries a VoteCardTemplateComponent with its own
        // UILabel, which is the label the assertions read.
        Func<string, Card> card = a_name => Scene.Build(a_name, a_object =>
        {
            GameObject template = Add("Template", a_object.transform);
            Host.Set(template.AddComponent<VoteCardTemplateComponent>(), "m_label", template.AddComponent<UILabel>());
            Host.Set(a_object.AddComponent<Card>(), "m_cardTemplate", template.AddComponent<CardTemplate>());
        }).GetComponent<Card>();
        Connect();
        Card first = card("First");
        Host.Frame();
        Card second = card("Second");
        m_manager.StartVote(TwitchManager.VoteKind.Chance, new[] { new TwitchManager.VoteOption("1", null, first), new TwitchManager.VoteOption("2", null, second) });
        Host.Frame();
        UILabel firstLabel = first.GetComponentInChildren<UILabel>();
        UILabel secondLabel = second.GetComponentInChildren<UILabel>();
        // With no votes cast yet, the share label stays hidden.
        Assert.False(firstLabel.enabled);

        // Two votes for 1 and one vote for 2 give 66% and 33%.
        Post("ann", "1");
        Post("bob", "2");
        Post("cat", "1");
        Assert.Equal("66%", firstLabel.text);
        Assert.True(secondLabel.enabled);
        Assert.Equal("33%", secondLabel.text);

        // Stopping the vote hides both labels again.
        m_manager.StopChanceVote();
        Assert.False(firstLabel.enabled);
        Assert.False(secondLabel.enabled);
    }

    [Fact]
    public void BossNamesAreDrawnWithoutRepeatsUntilAllHaveBeenDrawn()
    {
        BossNames names = AddBossNames(Creature(CreatureType.Empire, "Ash", "Birch", "Cedar"));
        // Three draws from three names must give each name once; the fourth draw is again one of
        // them, so the pool refills after it runs out.
        string[] round = { Draw(names, CreatureType.Empire), Draw(names, CreatureType.Empire), Draw(names, CreatureType.Empire) };

        Assert.Equal(new[] { "Ash", "Birch", "Cedar" }, round.OrderBy(a_name => a_name));
        Assert.Contains(Draw(names, CreatureType.Empire), round);
    }

    [Fact]
    public void ANameOfferedInChatTakesPriorityInEveryLanguage()
    {
        BossNames names = AddBossNames(Creature(CreatureType.Empire, "Ash"));
        Connect();
        // The chat command offers a name. Group 1 then returns it as both the short and the long
        // name, and the name is written into every locale's boss_twitch value, while group 0 still
        // draws from the normal list.
        Post("ann", "!bossname Gorbag");
        StringLink shortName, longName;

        Assert.True(names.GetCreatureName(CreatureType.Empire, 1, out shortName, out longName));
        Assert.Same(shortName, longName);
        Assert.All(GlobalStringLibrary.Instance.Locales, a_locale => Assert.Equal("Gorbag", a_locale.Values[0]));
        Assert.Equal("Gorbag", names.Save().TwitchBossName);
        Assert.Equal("Ash", Draw(names, CreatureType.Empire));
    }

    [Fact]
    public void EachCreaturesUndrawnNamesComeBackAfterASaveAndLoad()
    {
        BossNames names = AddBossNames(Creature(CreatureType.Empire, "Ash", "Birch", "Cedar"), Creature(CreatureType.Companion, "Dove", "Eagle", "Finch"));
        // Two of the three names are drawn for each creature before saving.
        string[] drawn = { Draw(names, CreatureType.Empire), Draw(names, CreatureType.Empire), Draw(names, CreatureType.Companion), Draw(names, CreatureType.Companion) };
        BossSaveData data = names.Save();

        BossNames loaded = AddBossNames(Creature(CreatureType.Empire, "Ash", "Birch", "Cedar"), Creature(CreatureType.Companion, "Dove", "Eagle", "Finch"));
        loaded.Load(data);

        // After loading into a fresh instance, the next draw for each creature must be the one
        // name left, so the three draws together make up the full list.
        Assert.Equal(new[] { "Ash", "Birch", "Cedar" }, drawn.Take(2).Append(Draw(loaded, CreatureType.Empire)).OrderBy(a_name => a_name));
        Assert.Equal(new[] { "Dove", "Eagle", "Finch" }, drawn.Skip(2).Append(Draw(loaded, CreatureType.Companion)).OrderBy(a_name => a_name));
    }

    [Theory]
    [InlineData(2, 3, "66%")]
    [InlineData(0, 0, "-")]
    public void AGiftRowsShareRoundsDownAndIsADashWithNoVotes(int a_count, int a_total, string a_text)
    {
        // 2 of 3 shows as 66%, rounding down, while 0 of 0 shows a dash instead of a share.
        UITwitchGiftOption row = Row(null);
        row.Set(a_count, a_total);
        Assert.Equal(a_text, Child<UILabel>(row, "m_votes").text);
    }

    [Fact]
    public void AnUnknownCreatureHasNoNameAndAGroupPastTheThirdThrows()
    {
        BossNames names = AddBossNames(Creature(CreatureType.Empire, "Ash"));
        StringLink shortName, longName;
        // A creature with no entry yields false; group index 3 lies past GroupA to GroupC and
        // throws NotSupportedException.
        Assert.False(names.GetCreatureName(CreatureType.Companion, 0, out shortName, out longName));
        Assert.Throws<NotSupportedException>(() => names.GetCreatureName(CreatureType.Empire, 3, out shortName, out longName));
    }

    [Theory]
    [InlineData(CardType.Gain, 2, "+2", "gui_twitch_banner_gain")]
    [InlineData(CardType.Pain, -3, "-3", "gui_twitch_banner_pain")]
    [InlineData(null, 1, "H", "gui_twitch_banner_other")]
    public void AGiftRowShowsAGainCardAPainCardOrACommandItsOwnWay(CardType? a_type, int a_amount, string a_label, string a_background)
    {
        // A null type leaves the option without a card, which is the command case.
        Card card = null;
        if (a_type != null)
        {
            card = new GameObject("Card").AddComponent<Card>();
            Host.Set(card, "m_cardType", a_type.Value);
        }
        UITwitchGiftOption row = Row(null);
        // A Gain card shows its amount with a plus sign and a Pain card shows it as is, and each
        // case picks its own banner background. The icon comes from the gift's keyword, and the
        // votes label shows a dash because no count has been set.
        row.VoteOption = new TwitchManager.VoteOption("heal", Gift(Keyword.Gold, a_amount, "heal"), card);

        Assert.Equal(a_label, Child<UILabel>(row, "m_typeLabel").text);
        Assert.Equal(a_background, Child<UISprite>(row, "m_typeBackground").spriteName);
        Assert.Equal("icon_Gold", Child<UISprite>(row, "m_typeIcon").spriteName);
        Assert.Equal("-", Child<UILabel>(row, "m_votes").text);
    }
}
