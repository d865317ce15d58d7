/*
 * Tests for card tasks, card templates, trait icons and the trial and utility helpers. The
 * constructor seeds Unity's random generator and builds the managers. It adds four containers and
 * a DeckManager that sends Gain and Encounter cards to m_deck by default. Tests run NodeCanvas
 * ActionTasks through Run, press Action1 to confirm card zooms and advance frames. They assert on
 * which container holds which card and on what the templates show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InControl;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CardTests
{
    /// <summary>
    /// Inactive parent for the card templates built by Prefab, so the templates themselves stay
    /// inactive in the hierarchy.
    /// </summary>
    private readonly GameObject m_assets;
    private readonly CardContainer m_offscreen;
    private readonly CardContainer m_discard;
    private readonly CardContainer m_encounter;
    private readonly CardContainer m_deck;
    /// <summary>
    /// Every task run by Run reads and writes this blackboard. The monster count test keeps its
    /// counter here.
    /// </summary>
    private readonly Blackboard m_blackboard;

    public CardTests()
    {
        Host.Reset();
        // A fixed seed makes the random deal order the same on every run. The random-deal test
        // still sorts names before comparing them.
        UnityEngine.Random.InitState(3);
        m_assets = new GameObject("Assets");
        m_assets.SetActive(false);
        new GameObject("UIInputManager").AddComponent<UIInputManager>();
        new GameObject("Pools").AddComponent<PoolManager>();
        new GameObject("Tokens").AddComponent<TokenManager>();
        new GameObject("Shards").AddComponent<ShardManager>();
        m_blackboard = new GameObject("Graph").AddComponent<Blackboard>();
        m_offscreen = AddContainer("Offscreen");
        m_discard = AddContainer("Discard");
        m_encounter = AddContainer("Encounter");
        m_deck = AddContainer("Deck");
        Scene.Build("Decks", a_object =>
        {
            DeckManager decks = a_object.AddComponent<DeckManager>();
            Host.Set(decks, "m_offscreenContainer", m_offscreen);
            Host.Set(decks, "m_discardContainer", m_discard);
            Host.Set(decks, "m_encounterContainer", m_encounter);
            // Gain and Encounter are both sent to m_deck. A card's default deck is therefore
            // m_deck for the default Prefab type and for encounters.
            Host.Set(decks, "m_defaultContainers", new List<DeckManager.DefaultContainer>
            {
                new DeckManager.DefaultContainer { Type = CardType.Gain, Container = m_deck },
                new DeckManager.DefaultContainer { Type = CardType.Encounter, Container = m_deck },
            });
        });
        Scene.AddUI3D(a_ui => Host.Set(a_ui, "m_cardZoom", new GameObject("Zoom").AddComponent<CardZoom>()));
    }

    /// <summary>
    /// A deal duration of 0 by default, so cards arrive without waiting for frames. The send test
    /// uses 0.5 to get a container that is still transitioning.
    /// </summary>
    private static CardContainer AddContainer(string a_name, float a_dealDuration = 0f)
    {
        return Scene.Build(a_name, a_object => Host.Set(a_object.AddComponent<CardContainer>(), "m_dealDuration", a_dealDuration)).GetComponent<CardContainer>();
    }

    /// <summary>
    /// The card's id is its object name, and its type defaults to Gain, so it has m_deck as its
    /// deck.
    /// </summary>
    private T Prefab<T>(string a_name, CardType a_type = CardType.Gain) where T : Card
    {
        GameObject prefab = new GameObject(a_name);
        prefab.transform.parent = m_assets.transform;
        T card = prefab.AddComponent<T>();
        Host.Set(card, "m_id", a_name);
        Host.Set(card, "m_cardType", a_type);
        return card;
    }

    /// <summary>
    /// Runs a task once and returns its result if it finished during ExecuteAction, or null if it
    /// is still running. The callback sets result only when the task ends. a_card, when given,
    /// becomes the agent through a CardLink. a_owner becomes the task's owner system.
    /// </summary>
    private bool? Run(ActionTask a_task, Card a_card = null, ITaskSystem a_owner = null)
    {
        bool? result = null;
        a_task.SetOwnerSystem(a_owner);
        a_task.ExecuteAction(a_card == null ? null : Agent.Make(new CardLink(a_card)), m_blackboard, null, a_success => result = a_success);
        return result;
    }

    /// <summary>
    /// Card object names in the container's order, joined by commas, for example "Axe,Bow".
    /// </summary>
    private static string Names(CardContainer a_container)
    {
        return string.Join(",", a_container.Cards.Select(a_card => a_card.name));
    }

    [Fact]
    public void AddToDeckDealsItsCardsInOrderEachAfterItsZoomIsConfirmedAndAgainOnItsNextRun()
    {
        // Two cards from two prefabs, dealt one at a time.
        AddToDeckTask task = new AddToDeckTask { m_num = 2, m_cardPrefabs = new[] { new CardLink(Prefab<Card>("Axe")), new CardLink(Prefab<Card>("Bow")) } };

        // The task waits after showing Axe offscreen. Each Action1 moves the shown card into the
        // deck and brings up the next one.
        Assert.Null(Run(task));
        Assert.Equal("Axe", Names(m_offscreen));
        Scene.Press(InputControlType.Action1);
        Assert.Equal("Axe", Names(m_deck));
        Assert.Equal("Bow", Names(m_offscreen));
        Scene.Press(InputControlType.Action1);
        Assert.Equal("Axe,Bow", Names(m_deck));
        // GetCards lists the cards of this run, in the order they were dealt.
        Assert.Equal(new[] { "Axe", "Bow" }, task.GetCards().Select(a_card => a_card.name));
        // Running the task again starts a new deal from the first prefab, so a new Axe appears
        // offscreen.
        Assert.Null(Run(task));
        Assert.Equal("Axe", Names(m_offscreen));
    }

    [Fact]
    public void AddToDeckAtRandomNeverRepeatsACardAndEndsWhenNoneRemain()
    {
        bool? result = null;
        // m_num asks for 5 cards but only three prefabs exist. The task ends after three confirms
        // with true, once no unused prefab remains. m_discard sends the cards to the discard
        // container.
        AddToDeckTask task = new AddToDeckTask { m_num = 5, m_random = true, m_discard = true, m_cardPrefabs = new[] { new CardLink(Prefab<Card>("Axe")), new CardLink(Prefab<Card>("Bow")), new CardLink(Prefab<Card>("Cup")) } };
        task.ExecuteAction(null, m_blackboard, null, a_success => result = a_success);

        for (int i = 0; i < 3; ++i)
        {
            Assert.Null(result);
            Scene.Press(InputControlType.Action1);
        }

        Assert.True(result);
        // Sorted before comparing, because the deal order is random. Each prefab appears exactly
        // once.
        Assert.Equal(new[] { "Axe", "Bow", "Cup" }, m_discard.Cards.Select(a_card => a_card.name).OrderBy(a_name => a_name));
    }

    [Fact]
    public void SendTasksDealTheirCardToItsDeckOrTheContainerNamedAndEndOnArrival()
    {
        Card card = Card.Create(Prefab<Card>("Axe"), m_offscreen, true);
        // With no container given, the card goes to its default deck and the task ends in the same
        // call.
        Assert.True(Run(new SendCardToDeckTask(), card));
        Assert.Same(m_deck, card.Container);
        Assert.Empty(m_offscreen.Cards);

        CardContainer slow = AddContainer("Slow", 0.5f);
        AddCardToContainerTask task = new AddCardToContainerTask();
        // The slow container keeps the task running until the card arrives; 31 frames are enough.
        task.m_container.value = slow;
        Assert.Null(Run(task, card));
        Assert.True(slow.IsTransitioning());
        Host.Run(31);
        Assert.False(slow.IsTransitioning());

        task.m_container.value = m_discard;
        // overrideAgent lets the task work without an agent passed to Run.
        task.overrideAgent.value = new CardLink(card);
        Assert.True(Run(task));
        Assert.Same(m_discard, card.Container);
    }

    [Fact]
    public void BanishTakesTheCardOutOfTheGame()
    {
        Card card = Card.Create(Prefab<Card>("Axe"), m_deck, true);

        // The card leaves its container at once, and after a frame it is destroyed;
        // UnityEngine.Object compares equal to null then. A banish with no card still succeeds.
        Assert.True(Run(new BanishCardTask(), card));
        Assert.Empty(m_deck.Cards);
        Host.Frame();
        Assert.True(card == null);
        Assert.True(Run(new BanishCardTask()));
    }

    [Fact]
    public void ActivatingACardDealsItToTheEncounterUnlessItIsEquippedAndReturnsTheEncounterAtTheLastNode()
    {
        Card sword = Card.Create(Prefab<EquipmentCard>("Sword", CardType.Equipment), m_offscreen, true);
        Player player = new GameObject("Player").AddComponent<Player>();
        Equipment weapon = Scene.Build("Weapon", a_object => Host.Set(a_object.AddComponent<Equipment>(), "m_card", sword)).GetComponent<Equipment>();
        // While the sword is the player's equipped weapon, the task ends with true but leaves the
        // sword where it was.
        player.InventoryData.Weapon = weapon;
        Assert.True(Run(new AddCardToEncounterContainerTask(), sword));
        Assert.Same(m_offscreen, sword.Container);

        EncounterCard encounter = (EncounterCard)Card.Create(Prefab<EncounterCard>("Cave", CardType.Encounter), m_encounter, true);
        Card tunnel = Card.Create(Prefab<EncounterCard>("Tunnel", CardType.Encounter), m_offscreen, true);
        AddCardToEncounterContainerTask task = new AddCardToEncounterContainerTask();
        // Placing the task on an ActionNode is what the test name calls running at the last node.
        new ActionNode().task = task;
        // The current encounter is passed as the owner system. The new encounter takes its place
        // in the encounter container, and the old one returns to m_deck, its default deck.
        Assert.True(Run(task, tunnel, encounter));

        Assert.Same(m_encounter, tunnel.Container);
        Assert.Same(m_deck, encounter.Container);
    }

    [Fact]
    public void ATitleSetByTheTaskReachesTheCardsTitleLabel()
    {
        Card prefab = Prefab<Card>("Axe");
        // The template label starts with the card's own title, key stat_food, which shows as Food
        // after a frame.
        Host.Set(prefab, "m_title", new StringLink { Key = "stat_food" });
        GameObject template = new GameObject("Template");
        template.transform.parent = prefab.transform;
        UILabel label = template.AddComponent<UILabel>();
        template.AddComponent<UILocalize>();
        Host.Set(template.AddComponent<TitleCardTemplateComponent>(), "m_label", label);
        Host.Set(prefab, "m_cardTemplate", template.AddComponent<CardTemplate>());
        Card card = Card.Create(prefab, m_deck, true);
        Host.Frame();
        Assert.Equal("Food", card.GetComponentInChildren<UILabel>().text);

        SetCardTitleTask task = new SetCardTitleTask();
        task.m_title.value = new StringLink { Key = "stat_gold" };
        // The task replaces the title, and the label changes to match.
        Assert.True(Run(task, card));
        Assert.Equal("Gold", card.GetComponentInChildren<UILabel>().text);
    }

    [Fact]
    public void StatCardTemplatesShowTheStatsIconAndValueAndPulseOnAChange()
    {
        Player player = new GameObject("Player").AddComponent<Player>();
        StatCard prefab = Prefab<StatCard>("GoldCard");
        GameObject template = new GameObject("Template");
        template.transform.parent = prefab.transform;
        UILabel label = template.AddComponent<UILabel>();
        UISprite sprite = template.AddComponent<UISprite>();
        Host.Set(template.AddComponent<StatValueCardTemplateComponent>(), "m_label", label);
        Host.Set(template.AddComponent<StatIconCardTemplateComponent>(), "m_sprite", sprite);
        Host.Set(prefab, "m_cardTemplate", template.AddComponent<CardTemplate>());
        // Gold is set before the card is made, so the first frame shows 3 and the gold icon.
        player.Gold.Set(3, null, null);
        Card card = Card.Create(prefab, m_deck, true);
        Host.Frame();
        label = card.GetComponentInChildren<UILabel>();
        Assert.Equal("3", label.text);
        Assert.Equal("icon_gold", card.GetComponentInChildren<UISprite>().spriteName);

        // A change updates the label at once. Two frames later the label's scale is off 1 while it
        // pulses, and after 120 frames the scale is back to 1.
        player.Gold.Set(8, null, null);
        Assert.Equal("8", label.text);
        Host.Run(2);
        Assert.NotEqual(1f, label.transform.localScale.x);
        Host.Run(120);
        Assert.Equal(1f, label.transform.localScale.x);
    }

    [Fact]
    public void TokenAndShardTemplatesShowTheirModelsAtTheCardsNodesWhileTheCardHasThemAndOnlyThere()
    {
        GameObject tokenObject = new GameObject("TokenModel");
        tokenObject.transform.parent = m_assets.transform;
        Model tokenModel = tokenObject.AddComponent<Model>();
        tokenObject.AddComponent<Animator>();
        TokenAppearance appearance = new GameObject("Gold").AddComponent<TokenAppearance>();
        Host.Set(appearance, "m_modelPrefab", tokenModel);
        ChallengeCard prefab = Prefab<ChallengeCard>("Siege");
        // One appearance serves the card's token, its reward token and its shard. The token owner
        // also carries a Token instance, which the win step below checks against the pending list.
        TokenOwner owner = new TokenOwner { AppearancePrefab = appearance, TokenInstance = ScriptableObject.CreateInstance<Token>() };
        Host.Set(prefab, "m_tokenOwner", owner);
        Host.Set(prefab, "m_challengeRewardToken", new TokenOwner { AppearancePrefab = appearance });
        Host.Set(prefab, "m_shardAppearance", appearance);
        GameObject template = new GameObject("Template");
        template.transform.parent = prefab.transform;
        AnimatedProp prop = template.AddComponent<AnimatedProp>();
        Model model = template.AddComponent<Model>();
        Host.Set(prop, "m_model", model);
        // Attach nodes the template components look up by name.
        foreach (string node in new[] { "token_scale", "token_scale_silver", "shard_scale" })
        {
            new GameObject(node).transform.parent = template.transform;
        }
        template.AddComponent<TokenCardTemplateComponent>();
        template.AddComponent<ShardCardTemplateComponent>();
        CardTemplate cardTemplate = template.AddComponent<CardTemplate>();
        Host.Set(cardTemplate, "m_animatedProp", prop);
        Host.Set(prefab, "m_cardTemplate", cardTemplate);

        Card card = Card.Create(prefab, m_deck, true);
        Host.Frame();
        Model cardModel = card.CardTemplate.AnimatedProp.Model;
        // The token model is placed under token_scale and has its idle_card trigger set. A shard
        // model sits under shard_scale.
        Model token = cardModel.FindAttachNode("token_scale").GetComponentInChildren<Model>();
        Assert.NotNull(token);
        Assert.True(token.Animator.IsTriggerSet("idle_card"));
        Assert.NotNull(cardModel.FindAttachNode("shard_scale").GetComponentInChildren<Model>());
        // token_scale and token_scale_silver hold two models between them, one for each TokenOwner
        // on the card.
        Assert.Equal(2, cardModel.FindAttachNode("token_scale").GetComponentsInChildren<Model>().Length + cardModel.FindAttachNode("token_scale_silver").GetComponentsInChildren<Model>().Length);

        // With the card's token pending, a win removes the model from token_scale.
        TokenManager.Instance.PendingChallengeTokens.Add(owner.TokenInstance);
        card.GetComponentInChildren<TokenCardTemplateComponent>().OnCardWin(card);
        Assert.Null(cardModel.FindAttachNode("token_scale").GetComponentInChildren<Model>());

        // The pending list is cleared, and the second card has no shard appearance. Wins for it
        // leave models at both nodes, so the first card's models change only for its own win.
        TokenManager.Instance.PendingChallengeTokens.Clear();
        Card copy = Card.Create(prefab, m_deck, true);
        Host.Set(copy, "m_shardAppearance", null);
        card.GetComponentInChildren<TokenCardTemplateComponent>().OnCardWin(copy);
        card.GetComponentInChildren<ShardCardTemplateComponent>().OnCardWin(copy);
        Host.Frame();
        Assert.NotNull(cardModel.FindAttachNode("token_scale").GetComponentInChildren<Model>());
        Assert.NotNull(cardModel.FindAttachNode("shard_scale").GetComponentInChildren<Model>());
    }

    [Fact]
    public void EquipmentAndMonsterCountTasksWriteTheirValues()
    {
        EquipmentStats stats = new GameObject("EquipmentStats").AddComponent<EquipmentStats>();
        Card sword = Card.Create(Prefab<EquipmentCard>("Sword", CardType.Equipment), m_deck, true);
        // Five kills are recorded for the card id Sword, while the Uses stat stays at 0.
        SetEquipmentStatTask equipmentTask = new SetEquipmentStatTask { m_equipmentStatType = EquipmentCard.EquipmentStatType.Kills };
        equipmentTask.m_value.value = 5;
        Assert.True(Run(equipmentTask, sword));
        Assert.Equal(5, stats.GetDataForCard(EquipmentCard.EquipmentStatType.Kills, "Sword").Count);
        Assert.Equal(0, stats.GetDataForCard(EquipmentCard.EquipmentStatType.Uses, "Sword").Count);

        MonsterCard wolves = Prefab<MonsterCard>("Wolves");
        Host.Set(wolves, "m_count", 3);
        AddMonsterCount countTask = new AddMonsterCount();
        // The task writes through the blackboard variable count, which starts at 1.
        countTask.m_value = new BBParameter<int> { name = "count", useBlackboard = true };
        m_blackboard.SetValue("count", 1);
        // Wolves add their m_count of 3, making 4. The sword is not a monster and adds nothing.
        Run(countTask, Card.Create(wolves, m_deck, true));
        Run(countTask, sword);
        Assert.Equal(4, m_blackboard.GetValue("count"));
        // With no variable name, the task still ends with true, but the blackboard value stays at
        // 4.
        countTask.m_value.name = null;
        Assert.True(Run(countTask, Card.Create(wolves, m_deck, true)));
        Assert.Equal(4, m_blackboard.GetValue("count"));
    }

    /// <summary>
    /// A trait icon with its five states, each on a child named after it.
    /// </summary>
    private static TraitIcon AddTraitIcon(GameObject a_object, Dictionary<string, GameObject> a_states)
    {
        TraitIcon icon = a_object.AddComponent<TraitIcon>();
        Host.Set(icon, "m_icon", a_object.AddComponent<UISprite>());
        Host.Set(icon, "m_spriteColours", new[] { a_object.AddComponent<UIButtonColor>() });
        // Each state is stored in the icon field named after it; "trial" fills m_trialState.
        foreach (string state in new[] { "default", "positive", "negative", "ability", "trial" })
        {
            a_states[state] = new GameObject(state);
            a_states[state].transform.parent = a_object.transform;
            TraitIconState iconState = a_states[state].AddComponent<TraitIconState>();
            Host.Set(iconState, "m_gameObject", a_states[state]);
            Host.Set(iconState, "m_spriteColours", new UIButtonColor[0]);
            Host.Set(icon, "m_" + state + "State", iconState);
        }
        return icon;
    }

    [Fact]
    public void ATraitIconShowsOneOfItsFiveStatesByResourceThenType()
    {
        Dictionary<string, GameObject> states = new Dictionary<string, GameObject>();
        TraitIcon icon = Scene.Build("Icon", a_object => AddTraitIcon(a_object, states)).GetComponent<TraitIcon>();
        Trait trait = ScriptableObject.CreateInstance<Trait>();

        // Sets the icon and asserts that exactly one state object, the expected one, is active.
        Action<string, TraitResource> check = (a_expected, a_resource) =>
        {
            icon.Set(trait, a_resource);
            Assert.Equal(new[] { a_expected }, states.Where(a_state => a_state.Value.activeSelf).Select(a_state => a_state.Key));
        };
        // With no resource, the trait's type picks the state. The default type shows default, and
        // Negative shows negative.
        check("default", null);
        Host.Set(trait, "m_traitType", Trait.Type.Negative);
        check("negative", null);
        Host.Set(trait, "m_traitType", Trait.Type.Positive);
        // A plain resource keeps the type's state. Cooldown and trial resources switch to ability
        // and trial whatever the type.
        check("positive", new TraitResource());
        check("ability", new TraitResourceCooldown());
        check("trial", new TraitResourceTrial());

        // The colour state reaches the icon's UIButtonColor.
        icon.SetSpriteColourState(UIButtonColor.State.Disabled);
        Assert.Equal(UIButtonColor.State.Disabled, icon.GetComponent<UIButtonColor>().state);
    }

    [Fact]
    public void TheTraitTableMakesAnIconForEachTraitAndMatchesOnlySeenCardsWithThatTrait()
    {
        // A fresh data path and a profile give the table a profile for its seen-card check.
        Scene.FreshDataPath();
        Scene.AddProfile();
        Trait brave = ScriptableObject.CreateInstance<Trait>();
        Trait sly = ScriptableObject.CreateInstance<Trait>();
        Card prefab = Prefab<Card>("Knight");
        Host.Set(prefab, "m_traits", new List<Card.CardTrait> { new Card.CardTrait { Trait = brave } });
        GameObject iconPrefab = new GameObject("TraitIcon");
        iconPrefab.transform.parent = m_assets.transform;
        TraitIcon traitIcon = AddTraitIcon(iconPrefab, new Dictionary<string, GameObject>());
        UITraitTable table = Scene.Build("Traits", a_object =>
        {
            UITraitTable traits = a_object.AddComponent<UITraitTable>();
            Host.Set(traits, "m_iconPrefab", traitIcon);
            Host.Set(traits, "m_table", a_object.AddComponent<UITable>());
        }).GetComponent<UITraitTable>();

        // One icon per trait, in the order given. The second icon uses its 0.5 scale factor.
        table.CreateIcons(new[] { new UITraitTable.IconData(new Card.CardTrait { Trait = brave }), new UITraitTable.IconData(new Card.CardTrait { Trait = sly }) { ScaleFactor = 0.5f } });
        Assert.Equal(2, table.transform.Cast<Transform>().Count());
        Assert.Equal(0.5f, table.Icons[1].transform.localScale.x);
        // The template has the trait but has not been seen, so nothing matches.
        Assert.Empty(table.GetMatchingIcons(prefab));

        Card knight = Card.Create(prefab, m_deck, true);
        // A created knight matches only the trait it carries.
        Assert.Same(brave, table.GetMatchingIcons(knight).Single().Trait);

        Host.Set(brave, "m_title", new StringLink { Key = "stat_fame" });
        UILabel title = AddLabel("Title");
        UILabel description = AddLabel("Description");
        TraitOverview overview = Scene.Build("Overview", a_object =>
        {
            TraitOverview traitOverview = a_object.AddComponent<TraitOverview>();
            Host.Set(traitOverview, "m_title", title);
            Host.Set(traitOverview, "m_description", description);
            Host.Set(traitOverview, "m_traitIconPrefab", traitIcon);
            Host.Set(traitOverview, "m_traitIconPivot", a_object.transform);
        }).GetComponent<TraitOverview>();
        // The overview shows the trait's title, Fame from key stat_fame, and places an icon for
        // that trait under its pivot.
        overview.Set(knight, brave);
        Assert.Equal("Fame", title.text);
        Assert.Same(brave, overview.GetComponentInChildren<TraitIcon>().Trait);
    }

    private static UILabel AddLabel(string a_name)
    {
        GameObject label = new GameObject(a_name);
        label.AddComponent<UILocalize>();
        return label.AddComponent<UILabel>();
    }

    [Fact]
    public void TrialsTrackTheAdventureAndUtilitiesMakeTheirModifiersForTheirCards()
    {
        // Equipping an adventure card sets AdventureCard, and a trial card goes to the optional
        // trials. Unequipping the adventure clears it.
        Trials.Data trials = new Trials.Data();
        AdventureCard adventure = Prefab<AdventureCard>("Quest");
        TrialCard trial = Prefab<TrialCard>("Famine");
        Trials.Equip(trials, adventure);
        Trials.Equip(trials, trial);
        Assert.Same(adventure, trials.AdventureCard);
        Assert.Equal(new TrialCard[] { trial }, trials.OptionalTrialCards);
        Trials.Unequip(trials, adventure);
        Assert.Null(trials.AdventureCard);
        Assert.False(Trials.Contains(trials, adventure));

        Modifier modifierPrefab = Prefab<Card>("Lantern").gameObject.AddComponent<Modifier>();
        UtilityCard utility = Prefab<UtilityCard>("LanternCard");
        Host.Set(utility, "m_modifier", modifierPrefab);
        Utilities.Data data = new Utilities.Data();
        // The second utility has no modifier, so only the lantern's modifier is created.
        Utilities.Add(data, utility);
        Utilities.Add(data, Prefab<UtilityCard>("Empty"));
        Utilities utilities = new GameObject("Utilities").AddComponent<Utilities>();
        utilities.Init(data);
        utilities.CreateUtilityModifiers();

        Modifier modifier = utilities.GetComponentInChildren<Modifier>();
        // The created modifier's Owner is the utility card it came from.
        Assert.Same(utility, modifier.Owner);
        Assert.Single(utilities.GetComponentsInChildren<Modifier>());
        Utilities.Remove(data, utility);
        Assert.False(Utilities.Contains(data, utility));
    }
}
