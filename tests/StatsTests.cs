/*
 * Tests the counting of combat and challenge statistics and the trial boss's choice of cards. The
 * constructor builds a Player, a CombatManager, a player-team PlayerController, a Sword weapon
 * with its Ability, and a CombatStats that it attaches. The helpers assemble AIs, armour, monster
 * cards and boss config sections through Scene.Build and Host.Set into private fields. The tests
 * drive hits, kills, armour breaks, saves and loads, then read the counters back. Listeners on the
 * static OnStatIncrease are removed inside each test.
 */
using System.Collections.Generic;
using System.Linq;
using Fentera.Data;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using BossConfig = TrialFactionBossConfig;

public class StatsTests
{
    private readonly PlayerController m_player;
    private readonly Ability m_ability;
    private readonly CombatStats m_stats;

    public StatsTests()
    {
        Host.Reset();
        new GameObject("Player").AddComponent<Player>();
        new GameObject("Combat").AddComponent<CombatManager>();
        m_player = Scene.Build("PlayerController", a_object =>
        {
            Host.Set(a_object.AddComponent<Targetable>(), "m_team", TeamType.Player);
            a_object.AddComponent<Destroyable>();
            a_object.AddComponent<PlayerCombat>();
            a_object.AddComponent<PlayerController>();
        }).GetComponent<PlayerController>();
        EquipmentCard card = new GameObject("SwordCard").AddComponent<EquipmentCard>();
        Host.Set(card, "m_id", "Sword");
        Weapon weapon = new GameObject("Sword").AddComponent<Weapon>();
        Host.Set(weapon, "m_card", card);
        m_ability = weapon.gameObject.AddComponent<Ability>();
        // The equipped weapon is the sword, whose card id "Sword" keys the item hit and kill
        // tallies checked later.
        Player.Instance.InventoryData.Weapon = weapon;
        m_stats = new GameObject("CombatStats").AddComponent<CombatStats>();
        // Attach is called here before any AI exists; the second test calls it again to show that
        // a repeat attach counts nothing twice.
        m_stats.Attach();
    }

    /// <summary>
    /// Builds a chain in which the AIRef holds a CreatureRefLink, which holds a CreatureRef
    /// carrying the creature type.
    /// </summary>
    private static AIRef AddRef(CreatureType a_type)
    {
        CreatureRef creature = ScriptableObject.CreateInstance<CreatureRef>();
        Host.Set(creature, "m_creatureType", a_type);
        CreatureRefLink link = new CreatureRefLink();
        Host.Set(link, "m_creatureRef", creature);
        AIRef aiRef = new GameObject("Ref").AddComponent<AIRef>();
        Host.Set(aiRef, "m_creatureRefLink", link);
        return aiRef;
    }

    /// <summary>
    /// An AI of the type with 10 health, from the spawner if one is given.
    /// </summary>
    private static Targetable AddAI(CreatureType a_type, AISpawner a_spawner = null)
    {
        return Scene.Build("AI", a_object =>
        {
            Host.Set(a_object.AddComponent<Targetable>(), "m_team", TeamType.Enemy);
            Host.Set(a_object.AddComponent<Destroyable>(), "m_maxHealth", 10f);
            Host.Set(a_object.AddComponent<AIController>(), "m_creatureType", a_type);
            Host.Set(a_object.AddComponent<Creature>(), "m_creatureType", a_type);
            Host.Set(a_object.AddComponent<AI>(), "m_ref", AddRef(a_type));
            // A null spawner leaves the AI with no spawner, so it cannot be matched against an
            // encounter's friendly spawners.
            Host.Set(a_object.GetComponent<AI>(), "m_spawner", a_spawner);
        }).GetComponent<Targetable>();
    }

    /// <summary>
    /// A piece of the creature's armour with 10 health.
    /// </summary>
    private static Destroyable AddArmour(Targetable a_creature)
    {
        return Scene.Build("Armour", a_object =>
        {
            Host.Set(a_object.AddComponent<Destroyable>(), "m_maxHealth", 10f);
            // The armour's controller is the wearer's, which lets the break be counted by the
            // wearer's creature type.
            Host.Set(a_object.AddComponent<Protection>(), "m_controller", a_creature.Controller);
        }).GetComponent<Destroyable>();
    }

    /// <summary>
    /// Every monster card made here has an Empire primary AI ref; only its name, count and category
    /// vary.
    /// </summary>
    private MonsterCard Monster(string a_name, int a_count, int a_category = 0)
    {
        MonsterCard card = new GameObject(a_name).AddComponent<MonsterCard>();
        Host.Set(card, "m_count", a_count);
        Host.Set(card, "m_monsterCategory", a_category);
        Host.Set(card, "m_primaryAIRef", AddRef(CreatureType.Empire));
        return card;
    }

    /// <summary>
    /// Monsters for the factions: one setup per category given, each of a_count monsters at
    /// difficulties 0 and 1, brimstone at 1 if asked.
    /// </summary>
    private static BossConfig.MonsterConfig Config(CreatureType a_faction, int a_count, bool a_brimstone, int[] a_categories, params MonsterCard[] a_cards)
    {
        // Each category gets two MonsterData entries, for difficulties 0 and 1. Only the second
        // can be brimstone.
        return new BossConfig.MonsterConfig
        {
            Faction = a_faction,
            CardPrefabs = a_cards,
            DifficultyData = a_categories.Select(a_category => new BossConfig.DifficultyData
            {
                Category = a_category,
                MonsterData = new[] { new BossConfig.MonsterData { Count = a_count }, new BossConfig.MonsterData { Count = a_count, Brimstone = a_brimstone } }
            }).ToArray()
        };
    }

    [Fact]
    public void ACombatsStatsAreCountedFromTheEventsOfItsHitsAndKillsAndComeBackFromASave()
    {
        // The enemy is built after the constructor's Attach, and it is expected to count as one
        // spawned enemy.
        Targetable enemy = AddAI(CreatureType.Empire);
        // The first Apply is a hit on the player, giving PlayerHitBy. The second hits the
        // 10-health enemy, and the test expects 10 damage, a kill, and one Sword hit and one Sword
        // kill.
        m_ability.Begin(enemy);
        CombatEffect.Apply(m_ability, new CombatTarget(m_player.GetComponent<Targetable>()), enemy.transform);
        CombatEffect.Apply(m_ability, new CombatTarget(enemy), m_player.transform);

        CombatStatsData saved = m_stats.Save();
        // Init zeroes the counters between Save and Load, so the later asserts can only pass
        // through Load.
        m_stats.Init();
        Assert.Equal(0, m_stats.EnemyAISpawned);
        m_stats.Load(saved);
        Assert.Equal(1, m_stats.PlayerWeaponAbilityUse);
        Assert.Equal(10f, m_stats.PlayerTotalDamage);
        Assert.Equal(new[] { 1 }, m_stats.PlayerHitBy);
        Assert.Equal(1, m_stats.EnemyAISpawned);
        Assert.Equal(CreatureType.Empire, m_stats.EnemyCreatureTypes);
        Assert.Equal(new[] { 1 }, m_stats.EnemyAIKilled);
        Assert.Equal(new[] { 1 }, m_stats.ItemHitTally["Sword"]);
        Assert.Equal(new[] { 1 }, m_stats.ItemKillTally["Sword"]);
        // Clearing the loaded list leaves the saved data's list with its one entry, so the loaded
        // stats don't share that list.
        m_stats.EnemyAIKilled.Clear();
        Assert.Single(saved.EnemyAIKilled);
    }

    [Fact]
    public void FriendsFromTheEncountersSpawnersAreNoEnemiesAndASecondAttachCountsNoCreatureTwice()
    {
        AISpawner spawner = new GameObject("Spawner").AddComponent<AISpawner>();
        // The encounter marks the spawner as friendly, so AIs from it count as friendly rather
        // than as enemies.
        Host.Set(new GameObject("Encounter").AddComponent<CombatEncounter>(), "m_friendlySpawners", new List<AISpawner> { spawner });
        Targetable friend = AddAI(CreatureType.Empire, spawner);
        Targetable companion = AddAI(CreatureType.Companion, spawner);
        Targetable enemy = AddAI(CreatureType.Empire);
        m_stats.Attach();
        foreach (Targetable creature in new[] { friend, companion, enemy })
        {
            creature.Destroyable.TakeDamage(10f, null);
        }
        // The expected counts are 1 enemy spawned, 2 friendlies spawned, 1 enemy killed and 1
        // friendly killed, even though two friendlies died and Attach ran twice.
        Assert.Equal(new[] { 1, 2, 1, 1 }, new[] { m_stats.EnemyAISpawned, m_stats.FriendlyAISpawned, m_stats.EnemyAIKilledCount, m_stats.FriendlyAIKilledCount });
    }

    [Fact]
    public void BrokenArmourIsCountedByTheTypeOfCreatureWearingItAndAnnounced()
    {
        List<EquipmentCard.ActionType> announced = new List<EquipmentCard.ActionType>();
        CombatStats.StatIncreaseEvent listen = (a_type, a_id, a_creature) => announced.Add(a_type);
        CombatStats.OnStatIncrease += listen;
        // 10 damage breaks the 10-health armour worn by a Companion AI.
        AddArmour(AddAI(CreatureType.Companion)).TakeDamage(10f, null);
        CombatStats.OnStatIncrease -= listen;

        Assert.Equal(new[] { 2 }, m_stats.PlayerArmourBreak);
        Assert.Equal(new[] { EquipmentCard.ActionType.ArmourBreak }, announced);
    }

    [Fact]
    public void DestroyedStatsClearTheirInstanceAndHearNoMoreOfBrokenArmour()
    {
        Destroyable armour = AddArmour(AddAI(CreatureType.Empire));
        int announced = 0;
        CombatStats.StatIncreaseEvent listen = (a_type, a_id, a_creature) => announced++;
        CombatStats.OnStatIncrease += listen;
        // Destroy is deferred, so the frame is needed for the stats object to go before the armour
        // breaks.
        Object.Destroy(m_stats.gameObject);
        Host.Frame();
        armour.TakeDamage(10f, null);
        CombatStats.OnStatIncrease -= listen;

        Assert.Null(CombatStats.Instance);
        Assert.Equal(0, announced);
    }

    [Fact]
    public void AChallengeCountsTheKillsOfAllItsCombatsByTypeAndComesBackFromASave()
    {
        ChallengeStats stats = new GameObject("ChallengeStats").AddComponent<ChallengeStats>();
        stats.Init();
        // Each AddCombatStats call adds one combat's data; the challenge counts over every combat
        // added.
        stats.AddCombatStats(new CombatStatsData { EnemyAIKilled = { 1, 2, 1 }, FriendlyAIKilled = { 2 } });
        stats.AddCombatStats(new CombatStatsData { EnemyAIKilled = { 1 } });
        ChallengeStatsData saved = stats.Save();
        stats.Init();
        Assert.Equal(0, stats.GetEnemyAIOfTypeKilledCount(CreatureType.Empire));

        stats.Load(saved);
        Assert.Equal(3, stats.GetEnemyAIOfTypeKilledCount(CreatureType.Empire));
        // A combined flag mask counts kills of either type, so Empire alone gives 3 and Empire
        // with Companion gives 4.
        Assert.Equal(4, stats.GetEnemyAIOfTypeKilledCount(CreatureType.Empire | CreatureType.Companion));
        Assert.Equal(1, stats.GetFriendlyAIOfTypeKilledCount(CreatureType.Companion));
        Assert.Equal(0, stats.GetFriendlyAIOfTypeKilledCount(CreatureType.Empire));
        stats.AddCombatStats(new CombatStatsData());
        // The later add doesn't reach the saved data, which still holds two combats.
        Assert.Equal(2, saved.CombatStatsData.Count);
    }

    [Fact]
    public void OnceAssetsHaveLoadedATrialBossAndItsSupportArePickedForTheFactionsAtTheHardestDifficultyThatHasThem()
    {
        // A fixed seed makes the random picks repeat from run to run.
        Random.InitState(3);
        CardContainer deck = new GameObject("TrialBossDeck").AddComponent<CardContainer>();
        Host.Set(new GameObject("Decks").AddComponent<DeckManager>(), "m_trialBossDeck", deck);
        BossConfig config = ScriptableObject.CreateInstance<BossConfig>();
        config.Faction = CreatureType.Empire;
        config.BossData.MonsterConfig = new[] { Config(CreatureType.Empire, 1, true, new[] { 0, 1 }, Monster("Dealer", 1, 1)) };
        config.SupportData.MonsterConfig = new[] { Config(CreatureType.Empire | CreatureType.Companion, 2, false, new[] { 0 }, Monster("Imp", 2), Monster("Rat", 2), Monster("Ogre", 3)) };
        // Support quantities by difficulty are one card at 0, and two cards at 1 with one of them
        // brimstone.
        config.SupportData.SupportQuantityData = new[] { new BossConfig.SupportQuantityData { CardQuantity = 1 }, new BossConfig.SupportQuantityData { CardQuantity = 2, BrimstoneQuantity = 1 } };
        TrialBossManager manager = Scene.Build("TrialBossManager", a_object =>
        {
            Host.Set(a_object.AddComponent<TrialBossManager>(), "m_factionConfigs", new[] { config });
            Host.Set(a_object.GetComponent<TrialBossManager>(), "m_bossCardMark", new GameObject("BossMark").AddComponent<CardMark>());
        }).GetComponent<TrialBossManager>();
        Host.Frame();
        // With no AssetManager the frame passes without a pick, so support comes back empty.
        Assert.Empty(manager.GetSupportCards(CreatureType.Empire, CreatureType.Companion, 1));

        new GameObject("Assets").AddComponent<AssetManager>();
        Host.Frame();
        int nameIndex;
        // Difficulty 5 is above the configured levels, so the boss comes from difficulty 1, the
        // hardest, which makes the card brimstone.
        MonsterCard boss = manager.GetBossCard(CreatureType.Empire, CreatureType.Empire, 5, out nameIndex);
        List<MonsterCard> support = manager.GetSupportCards(CreatureType.Empire, CreatureType.Companion, 1);
        Assert.Equal(new object[] { "Dealer", 1, CardRarity.Brimstone, deck }, new object[] { boss.name, nameIndex, boss.Rarity, boss.Container });
        Assert.NotNull(boss.GetComponentInChildren<CardMark>());
        // At difficulty 1 only the count-2 cards fit the support count of 2, so Ogre, with count
        // 3, is never picked.
        Assert.Equal(new[] { "Imp", "Rat" }, support.Select(a_card => a_card.name).OrderBy(a_name => a_name));
        Assert.Single(support, a_card => a_card.Rarity == CardRarity.Brimstone);
        Assert.Single(manager.GetSupportCards(CreatureType.Empire, CreatureType.Empire, 0));
    }

    [Fact]
    public void ACardFitsATrialSetupOnlyWhenItsClassCategoryAndCountAllMatch()
    {
        MonsterCard card = Monster("Imp", 2, 1);
        // Arguments are class, category and count. Changing any one of them from the card's own
        // values fails.
        Assert.True(TrialBossManager.IsPossibleCard(card, default(AIClassType), 1, 2));
        Assert.False(TrialBossManager.IsPossibleCard(card, (AIClassType)1, 1, 2));
        Assert.False(TrialBossManager.IsPossibleCard(card, default(AIClassType), 0, 2));
        Assert.False(TrialBossManager.IsPossibleCard(card, default(AIClassType), 1, 3));
    }
}
