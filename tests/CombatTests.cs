/*
 * Exercises the combat layer in a scripted scene. Each test builds creatures from components,
 * writes private fields through Host.Set and advances time with Host.Frame, then checks abilities,
 * animation-driven actions, anti-bully answers, target choice, the AI manager's attack slots and
 * timers, and AI prefab loading. xUnit creates a new instance for each test, so the constructor
 * rebuilds the shared managers every time. Creature, Player and Enemy build on one another:
 * Creature adds the common combat components, Player adds the player controller and equips an
 * ability item, and Enemy turns a creature into an Empire AI. Most tests run one frame after
 * building so the new components start before an action's Begin is called.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

public class CombatTests
{
    /// <summary>
    /// The AI manager built in the constructor, which the slot and timer tests query directly.
    /// </summary>
    private readonly AIManager m_aiManager;

    public CombatTests()
    {
        // The host is reset before anything is built, and Unity's random generator gets a fixed
        // seed so any random choice comes out the same on every run.
        Host.Reset();
        UnityEngine.Random.InitState(5);
        // The input, pool, player and combat managers are created bare, and they supply instances
        // the tests reach, such as Player.Instance and CombatManager.Instance.
        new GameObject("InputManager").AddComponent<Fentera.InputManager>();
        new GameObject("Pools").AddComponent<PoolManager>();
        new GameObject("Player").AddComponent<Player>();
        new GameObject("Combat").AddComponent<CombatManager>();
        m_aiManager = Scene.Build("AIManager", a_object =>
        {
            AIManager manager = a_object.AddComponent<AIManager>();
            // Only the Empire faction gets its own data, with an inner radius of 8. Other creature
            // types fall to m_normalAIData, which keeps its defaults.
            AIManager.FactionRadius empire = new AIManager.FactionRadius { faction = CreatureType.Empire, data = new AIManager.AIManagerData() };
            Host.Set(empire.data, "m_innerRadius", 8f);
            // The single timer, "attack", maps power linearly from 1 at power 0 to 6 at power 10.
            // Power 4 therefore gives 1 + 4 × 0.5 = 3, the value the timer test expects.
            AITimer timer = new AITimer { id = "attack" };
            Host.Set(timer, "m_timeByPower", AnimationCurve.Linear(0f, 1f, 10f, 6f));
            Host.Set(manager, "m_normalAIData", new AIManager.AIManagerData());
            Host.Set(manager, "m_factionAIData", new[] { empire });
            Host.Set(manager, "m_timers", new[] { timer });
        }).GetComponent<AIManager>();
    }

    /// <summary>
    /// A creature of the team at the place, with a ball collider, an actor and an animator.
    /// </summary>
    private static GameObject Creature(string a_name, TeamType a_team, Vector3 a_position, params Type[] a_components)
    {
        // The Targetable's team is set as soon as it is added. The extra component types are added
        // after the common ones, in the order given.
        return Scene.Build(a_name, a_object =>
        {
            a_object.transform.position = a_position;
            Host.Set(a_object.AddComponent<Targetable>(), "m_team", a_team);
            a_object.AddComponent<Destroyable>();
            a_object.AddComponent<SphereCollider>();
            a_object.AddComponent<Actor>();
            a_object.AddComponent<Animator>();
            a_object.AddComponent<AnimatorProxy>();
            foreach (Type type in a_components)
            {
                a_object.AddComponent(type);
            }
        });
    }

    /// <summary>
    /// The private field is set only when a field name is given. With a name, a null value is still
    /// written.
    /// </summary>
    private static T Add<T>(GameObject a_object, string a_field = null, object a_value = null) where T : Component
    {
        T component = a_object.AddComponent<T>();
        if (a_field != null)
        {
            Host.Set(component, a_field, a_value);
        }
        return component;
    }

    /// <summary>
    /// The player at the origin facing north, with the ability on the item of that source.
    /// </summary>
    private static PlayerController Player<T>(AbilitySource a_source, Action<T> a_setUp = null) where T : Ability
    {
        // The player is a Player-team creature at the origin with the controller, combat,
        // navigation and animation-event components.
        PlayerController player = Creature("Player", TeamType.Player, Vector3.zero, typeof(PlayerController), typeof(PlayerCombat), typeof(NavMeshAgent), typeof(AnimatorMove), typeof(AnimatorEvents)).GetComponent<PlayerController>();
        // The camera target lives on its own object, parented under the player.
        Add<Fentera.Cameras.CameraTarget>(new GameObject("CameraTarget")).transform.parent = player.transform;
        GameObject item = new GameObject("Item");
        // The set-up callback runs on the new ability before the Equipment component is added and
        // before the item is equipped.
        T ability = item.AddComponent<T>();
        if (a_setUp != null)
        {
            a_setUp(ability);
        }
        Equipment equipment = item.AddComponent<Equipment>();
        // Only the Weapon source fills the weapon slot, and every other source goes into the
        // artifact slot.
        if (a_source == AbilitySource.Weapon)
        {
            global::Player.Instance.InventoryData.Weapon = equipment;
        }
        else
        {
            global::Player.Instance.InventoryData.Artifact = equipment;
        }
        return player;
    }

    private static void Event(Component a_creature, string a_name)
    {
        // Raises an animation event the way the animator would, calling OnEvent with the given
        // name. The tests use "hit" to land an ability's damage.
        a_creature.GetComponent<Animator>().FireEvent(new AnimationEvent { functionName = "OnEvent", stringParameter = a_name });
    }

    [Fact]
    public void AnAbilityAimsAtTheBestTargetInSightAndHitsItOnTheHitEventWhileThePlayerIsImmune()
    {
        // Far lies straight ahead at distance 8. Best at (2, 0, 2) lies about 2.83 away on the 45°
        // line. Hidden at (-1, 0, 1) is the nearest, but the wall sits on the line to it.
        PlayerController player = Player<AbilityRanged>(AbilitySource.Weapon);
        ActionAbility action = Add<ActionAbility>(player.gameObject);
        Targetable far = Creature("Far", TeamType.Enemy, new Vector3(0f, 0f, 8f)).GetComponent<Targetable>();
        Targetable best = Creature("Best", TeamType.Enemy, new Vector3(2f, 0f, 2f)).GetComponent<Targetable>();
        Targetable hidden = Creature("Hidden", TeamType.Enemy, new Vector3(-1f, 0f, 1f)).GetComponent<Targetable>();
        // The wall's centre (-0.5, 0, 0.5) is halfway along the line from the origin to Hidden,
        // and its radius of 0.2 covers that line.
        Scene.Build("Wall", a_object =>
        {
            a_object.transform.position = new Vector3(-0.5f, 0f, 0.5f);
            Host.Set(a_object.AddComponent<SphereCollider>(), "m_radius", 0.2f);
        });
        // One frame lets the new components start before Begin is called.
        Host.Frame();

        Assert.True(action.Begin());
        Assert.Same(best, action.Target);
        // Facing Best from the origin gives the unit vector (2, 0, 2) / 2.83 = (0.707, 0, 0.707).
        Assert.Equal(0.707f, player.transform.forward.x, 3);
        Assert.Equal(0.707f, player.transform.forward.z, 3);
        Assert.True(player.GetComponent<Animator>().IsTriggerSet("Ability"));
        // Both counters rise by one while the ability runs, and they are expected back at zero
        // once it ends.
        Assert.Equal(1, player.GetComponent<Destroyable>().Invulnerable);
        Assert.Equal(1, player.IgnoreHits);

        // Damage waits for the hit event, so a frame on its own leaves Best at full health.
        Host.Frame();
        Assert.Equal(1f, best.Destroyable.HealthRatio);
        Event(player, "hit");
        // Only the chosen target loses health, dropping to 0.9 of its maximum, while Far and
        // Hidden stay untouched.
        Assert.Equal(0.9f, best.Destroyable.HealthRatio, 3);
        Assert.Equal(1f, far.Destroyable.HealthRatio);
        Assert.Equal(1f, hidden.Destroyable.HealthRatio);

        // Leaving the AbilityOut state ends the action, which releases both counters and is
        // expected to leave the weapon's ability with a cooldown of 5.
        player.GetComponent<Animator>().ExitState("AbilityOut");
        Assert.Null(player.GetComponent<Actor>().GetRunningAction<ActionAbility>());
        Assert.Equal(0, player.GetComponent<Destroyable>().Invulnerable);
        Assert.Equal(0, player.IgnoreHits);
        Assert.Equal(5f, player.Inventory.Weapon.GetComponent<Ability>().CooldownTime);
    }

    [Fact]
    public void AThrowStartsHalfTheReachLeftByItsRadiusAheadAndLandsWhereItWasReleased()
    {
        // With an initial distance of 6 and a radius of 2, the throw helper is expected to start
        // at z = 6 − 2 = 4 ahead of the player.
        PlayerController player = Player<AbilityThrown>(AbilitySource.Artifact, a_ability =>
        {
            Host.Set(a_ability, "m_mode", AbilityThrown.TargetMode.Area);
            Host.Set(a_ability, "m_radius", 2f);
            Host.Set(a_ability, "m_initialDistance", 6f);
        });
        // The templates hang under an inactive object. FindObjectOfType skips inactive objects, so
        // the later lookups find only copies spawned by the combat code.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Host.Set(player.Combat, "m_throwHelperPrefab", Add<PlayerCombatThrowHelper>(Scene.Build("ThrowHelper", a_object => { }, prefabs.transform)));
        Host.Set(player.Combat, "m_temporaryCameraTargetPrefab", Add<TemporaryCameraTarget>(Scene.Build("CameraTarget", a_object => { }, prefabs.transform)));
        // The action reads the artifact slot, which is where Player put the thrown ability.
        ActionAbility action = Add<ActionAbility>(player.gameObject, "m_abilitySource", AbilitySource.Artifact);
        // From the landing point (0, 0, 4), Inside at (1, 0, 5) is 1.41 away, within the radius of
        // 2, while Outside at (0, 0, 8) is 4 away.
        Targetable inside = Creature("Inside", TeamType.Enemy, new Vector3(1f, 0f, 5f)).GetComponent<Targetable>();
        Targetable outside = Creature("Outside", TeamType.Enemy, new Vector3(0f, 0f, 8f)).GetComponent<Targetable>();
        Host.Frame();

        Assert.True(action.Begin());
        Assert.True(action.IsThrow);
        Assert.Equal(4f, Object.FindObjectOfType<PlayerCombatThrowHelper>().transform.position.z, 3);

        // Pressing Action4 releases the throw: the helper is gone, the Throw trigger is set and a
        // temporary camera target sits at the landing point.
        Scene.Press(InputControlType.Action4);
        Assert.Null(Object.FindObjectOfType<PlayerCombatThrowHelper>());
        Assert.True(player.GetComponent<Animator>().IsTriggerSet("Throw"));
        Assert.Equal(4f, Object.FindObjectOfType<TemporaryCameraTarget>().transform.position.z, 3);

        // The hit event damages only creatures inside the area.
        Event(player, "hit");
        Assert.Equal(0.9f, inside.Destroyable.HealthRatio, 3);
        Assert.Equal(1f, outside.Destroyable.HealthRatio);
    }

    [Fact]
    public void TheFailActionTellsTheWeaponsAbilityThenEndsOnItsFirstFrame()
    {
        PlayerController player = Player<Ability>(AbilitySource.Weapon);
        ActionAbilityFail action = Add<ActionAbilityFail>(player.gameObject);
        Host.Frame();

        Assert.True(action.Begin());
        Assert.True(player.GetComponent<Animator>().IsTriggerSet("AbilityFail"));
        Assert.Same(action, player.GetComponent<Actor>().GetRunningAction<ActionAbilityFail>());
        // The action is still running right after Begin and is expected to be gone after one
        // frame.
        Host.Frame();
        Assert.Null(player.GetComponent<Actor>().GetRunningAction<ActionAbilityFail>());
    }

    [Fact]
    public void TheLoopHoldsItsBoolUntilAnotherAnimationTakesOver()
    {
        // The loop is given the animator bool Pray, which is expected to stay set while the loop
        // runs.
        GameObject creature = Creature("Creature", TeamType.Enemy, Vector3.zero, typeof(Controller));
        ActionAnimationLoop loop = Add<ActionAnimationLoop>(creature, "m_animatorBoolean", "Pray");
        ActionBlock block = Add<ActionBlock>(creature);
        Host.Frame();

        Assert.True(loop.Begin());
        Assert.True(creature.GetComponent<Animator>().GetBool("Pray"));
        // Beginning a second animation action takes over: the loop's bool is cleared and the loop
        // no longer runs.
        Assert.True(block.Begin());
        Assert.False(creature.GetComponent<Animator>().GetBool("Pray"));
        Assert.Null(creature.GetComponent<Actor>().GetRunningAction<ActionAnimationLoop>());
    }

    /// <summary>
    /// An Empire enemy of the given power and mode.
    /// </summary>
    private static AIController Enemy(string a_name, Vector3 a_position, float a_power = 1f, AIMode a_mode = AIMode.Melee)
    {
        // Every enemy built here is an Empire creature on the Enemy team, with power 1 and melee
        // mode unless the caller gives others. Callers change the creature type afterwards when
        // they need another faction.
        AIController ai = Creature(a_name, TeamType.Enemy, a_position, typeof(AIController)).GetComponent<AIController>();
        Host.Set(ai, "m_aiPower", a_power);
        Host.Set(ai, "m_mode", a_mode);
        Host.Set(ai, "m_creatureType", CreatureType.Empire);
        return ai;
    }

    /// <summary>
    /// An enemy counting the hits it takes, with its anti-bully action.
    /// </summary>
    private static ActionAntiBully Bully()
    {
        // The hit counter is begun after a frame, so it is already running. It holds the
        // m_lastHitBy value that the tests set to steer the anti-bully action.
        AIController ai = Enemy("Bully", Vector3.zero);
        Add<ActionHitByCount>(ai.gameObject, "m_categories", global::Fentera.Action.Category.None);
        ActionAntiBully action = Add<ActionAntiBully>(ai.gameObject);
        Host.Frame();
        ai.GetComponent<ActionHitByCount>().Begin();
        return action;
    }

    /// <summary>
    /// An option that answers at once with a new action of the bully's.
    /// </summary>
    private static ActionAntiBully.Option Option<T>(ActionAntiBully a_bully, float a_weight, bool a_playerOnly = false, Handedness a_handedness = Handedness.None) where T : global::Fentera.Action
    {
        // Each option gets its own new action component on the bully, so two options of the same
        // type are still distinct objects that Assert.Same can tell apart.
        return new ActionAntiBully.Option { Action = Add<T>(a_bully.gameObject), Weight = a_weight, PlayerOnly = a_playerOnly, Handedness = a_handedness, Immediate = true };
    }

    /// <summary>
    /// The action the bully answers with, next frame, when hit from the east by a_source.
    /// </summary>
    private static global::Fentera.Action Answer(ActionAntiBully a_bully, Targetable a_source, params ActionAntiBully.Option[] a_options)
    {
        // A hit travelling along -x comes from the east.
        Host.Set(a_bully.GetComponent<ActionHitByCount>(), "m_lastHitBy", new Hit { Direction = new Vector3(-1f, 0f, 0f), Source = a_source });
        Host.Set(a_bully, "m_options", a_options);
        // One frame runs before Begin and one after, and the answer is expected to be running only
        // after the second.
        Host.Frame();
        Assert.True(a_bully.Begin());
        Host.Frame();
        // Only an ActionMelee is looked up, so every option passed here should be an ActionMelee.
        // Completing it leaves the bully free for the next call.
        global::Fentera.Action answer = a_bully.Actor.GetRunningAction<ActionMelee>();
        answer.Complete();
        return answer;
    }

    [Fact]
    public void AntiBullyFacesWhereTheHitCameFromAndAnswersWithAnEligibleOption()
    {
        Player<Ability>(AbilitySource.Weapon);
        ActionAntiBully bully = Bully();
        ActionAntiBully.Option block = Option<ActionBlock>(bully, 100f);
        ActionAntiBully.Option counter = Option<ActionMelee>(bully, 1f);
        // This hit has no source.
        Host.Set(bully.GetComponent<ActionHitByCount>(), "m_lastHitBy", new Hit { Direction = new Vector3(-1f, 0f, 0f) });
        Host.Set(bully, "m_options", new[] { block, counter });

        Assert.True(bully.Begin());
        // The hit travels along -x, so the bully turns to face +x.
        Assert.Equal(1f, bully.transform.forward.x, 3);
        Assert.True(bully.GetComponent<Animator>().IsTriggerSet("HitAntiBully"));
        Assert.Equal(1, bully.GetComponent<AIController>().IgnoreHits);
        // After one frame the counter is running even though the block has a weight of 100 against
        // 1. The anti-bully action has finished and released its ignore-hits count.
        Host.Frame();
        Assert.Same(counter.Action, bully.Actor.GetRunningAction<ActionMelee>());
        Assert.Null(bully.Actor.GetRunningAction<ActionBlock>());
        Assert.Null(bully.Actor.GetRunningAction<ActionAntiBully>());
        Assert.Equal(0, bully.GetComponent<AIController>().IgnoreHits);
    }

    [Fact]
    public void AntiBullyLeavesOutPlayerOnlyOptionsForOthersAndOptionsForAnotherHandednessAndAnswersNothingWhenNoneIsLeft()
    {
        Targetable player = Player<Ability>(AbilitySource.Weapon).GetComponent<Targetable>();
        // The player's weapon is made one-handed, and the handedness options are expected to be
        // matched against it.
        Host.Set(global::Player.Instance.InventoryData.Weapon, "m_handedness", Handedness.OneHanded);
        Targetable other = Creature("Other", TeamType.Enemy, new Vector3(5f, 0f, 0f)).GetComponent<Targetable>();
        ActionAntiBully bully = Bully();
        ActionAntiBully.Option playerOnly = Option<ActionMelee>(bully, 100f, true);
        ActionAntiBully.Option twoHanded = Option<ActionMelee>(bully, 100f, false, Handedness.TwoHanded);
        ActionAntiBully.Option oneHanded = Option<ActionMelee>(bully, 100f, false, Handedness.OneHanded | Handedness.TwoHanded);
        ActionAntiBully.Option any = Option<ActionMelee>(bully, 1f);

        // With Other as the source, playerOnly drops out and twoHanded does not match the
        // one-handed weapon, leaving only any. With the player as the source, playerOnly is
        // eligible and is expected to win. The OneHanded | TwoHanded flags let oneHanded match and
        // win over any.
        Assert.Same(any.Action, Answer(bully, other, playerOnly, twoHanded, any));
        Assert.Same(playerOnly.Action, Answer(bully, player, playerOnly, any));
        Assert.Same(oneHanded.Action, Answer(bully, other, twoHanded, oneHanded, any));
        // m_lastHitBy still names Other from the last Answer, so the only option, which is
        // player-only, drops out and nothing answers.
        Host.Set(bully, "m_options", new[] { playerOnly });
        Assert.True(bully.Begin());
        Host.Frame();
        Assert.Null(bully.Actor.GetRunningAction<ActionMelee>());
    }

    [Fact]
    public void TargetsAreChosenByAngleAndDistanceWithStunnedOrParryingOnesFirstInTheirModeAndProneOnesApart()
    {
        // Near sits at distance 2 and Stunned 6 straight ahead. Parrying sits at (2, 0, 6), about
        // 6.32 away and about 18° off north.
        Targetable player = Creature("Player", TeamType.Player, Vector3.zero).GetComponent<Targetable>();
        AIController near = Enemy("Near", new Vector3(0f, 0f, 2f));
        AIController stunned = Enemy("Stunned", new Vector3(0f, 0f, 6f));
        AIController parrying = Enemy("Parrying", new Vector3(2f, 0f, 6f));
        // A stun end time of 10 is what makes Stunned count as stunned in this test, and Parrying
        // counts as parrying once its block begins.
        Host.Set(stunned, "m_stunEndTime", 10f);
        // Near holds a knockdown hit as its prone action, but it does not count as prone until
        // that action begins.
        ActionHit knockdown = Add<ActionHit>(near.gameObject, "m_isKnockdown", true);
        Host.Set(near, "m_prone", knockdown);
        Add<ActionBlock>(parrying.gameObject);
        Host.Frame();
        parrying.GetComponent<ActionBlock>().Begin();
        Vector3 north = new Vector3(0f, 0f, 1f);

        // Attack mode is expected to pick the stunned enemy and Stun mode the parrying one, each
        // ahead of the nearer Near. A range of 3 leaves only Near, and asking for prone targets
        // finds none yet.
        Assert.Same(stunned.GetComponent<Targetable>(), TargetUtils.FindTarget(player, north, 10f, 90f, false, ActionMelee.Mode.Attack));
        Assert.Same(parrying.GetComponent<Targetable>(), TargetUtils.FindTarget(player, north, 10f, 90f, false, ActionMelee.Mode.Stun));
        Assert.Same(near.GetComponent<Targetable>(), TargetUtils.FindTarget(player, north, 3f, 90f, false));
        Assert.Null(TargetUtils.FindTarget(player, north, 10f, 90f, true));

        // Once the knockdown begins, Near drops out of normal searches and is found only when
        // prone targets are asked for.
        knockdown.Begin();
        Assert.Null(TargetUtils.FindTarget(player, north, 3f, 90f, false));
        Assert.Same(near.GetComponent<Targetable>(), TargetUtils.FindTarget(player, north, 10f, 90f, true));
    }

    [Fact]
    public void CombatantsCountForTheirTeamAndTheInnerRingByFactionTakesTheMeleeSlot()
    {
        // Empire, at distance 6, is within the Empire inner radius of 8. The companion has no
        // faction entry of its own and is expected in the outer ring at the same distance.
        Targetable target = Creature("Player", TeamType.Player, Vector3.zero, typeof(AITarget)).GetComponent<Targetable>();
        AIController empire = Enemy("Empire", new Vector3(0f, 0f, 6f), 2f);
        AIController companion = Enemy("Companion", new Vector3(6f, 0f, 0f), 3f);
        // Both are Enemy-team creatures, so both count for the Enemy team and none count for the
        // Player team.
        Host.Set(companion, "m_creatureType", CreatureType.Companion);

        m_aiManager.AddCombatant(target, empire);
        m_aiManager.AddCombatant(target, companion);
        Assert.Equal(2, m_aiManager.GetNumCombatants(TeamType.Enemy));
        Assert.Equal(0, m_aiManager.GetNumCombatants(TeamType.Player));
        Assert.True(m_aiManager.IsCombatantInMeleeInner(target, empire));
        Assert.True(m_aiManager.IsCombatantInMeleeOuter(target, companion));

        Host.Frame();
        // After a frame, the inner-ring Empire combatant is looking to attack and may attack,
        // while the outer-ring companion may not.
        Assert.True(m_aiManager.IsCombatantLookingToAttack(target, empire));
        Assert.True(m_aiManager.CanCombatantAttack(target, empire));
        Assert.False(m_aiManager.CanCombatantAttack(target, companion));

        // Removing the melee attacker empties the slot, records that combatant as the last melee
        // attacker and drops the Enemy count to 1.
        m_aiManager.RemoveCombatant(target, empire);
        Assert.Same(empire, target.AITarget.LastMeleeAttacker);
        Assert.Null(target.AITarget.MeleeAttacker);
        Assert.Equal(1, m_aiManager.GetNumCombatants(TeamType.Enemy));
        Assert.False(m_aiManager.IsCombatantInMeleeInner(target, empire));
        // The same faction returns the same multiplier object each time, and a combined flag value
        // with no entry gives null.
        Assert.Same(m_aiManager.GetFactionBeatMultiplier(CreatureType.Empire), m_aiManager.GetFactionBeatMultiplier(CreatureType.Empire));
        Assert.Null(m_aiManager.GetFactionBeatMultiplier(CreatureType.Empire | CreatureType.Companion));
    }

    [Fact]
    public void AITimersTakeTheirTeamsPowerAndAnUnknownTimerIsZero()
    {
        Targetable target = Creature("Player", TeamType.Player, Vector3.zero, typeof(AITarget)).GetComponent<Targetable>();
        AIController ai = Enemy("Enemy", new Vector3(0f, 0f, 2f), 4f);
        // With no combatants, the Enemy timer is expected at the curve's power-0 value of 1.
        Assert.Equal(1f, m_aiManager.GetAITimerValue(TeamType.Enemy, "attack"), 3);

        m_aiManager.AddCombatant(target, ai);
        // Adding the power-4 enemy raises the Enemy timer to 3 and leaves the Player team at 1. An
        // id with no timer gives 0, and removing the enemy brings the Enemy timer back to 1.
        Assert.Equal(3f, m_aiManager.GetAITimerValue(TeamType.Enemy, "attack"), 3);
        Assert.Equal(1f, m_aiManager.GetAITimerValue(TeamType.Player, "attack"), 3);
        Assert.Equal(0f, m_aiManager.GetAITimerValue(TeamType.Enemy, "retreat"));
        m_aiManager.RemoveCombatant(target, ai);
        Assert.Equal(1f, m_aiManager.GetAITimerValue(TeamType.Enemy, "attack"), 3);
    }

    [Fact]
    public void CanCombatantAttackRefusesWithoutTheSlotWhileTheTargetRepelsTheOtherSlotHoldsBackOrAnAllysProjectileFlies()
    {
        PlayerController player = Player<Ability>(AbilitySource.Weapon);
        // The player is also an AI target, and its ability action is the repel whose running state
        // is checked later.
        Targetable target = Add<AITarget>(player.gameObject).GetComponent<Targetable>();
        ActionAbility repel = Add<ActionAbility>(player.gameObject);
        AIController melee = Enemy("Melee", new Vector3(0f, 0f, 2f));
        // The ranged enemy sits 12 away and carries a polite melee action that is begun later.
        AIController ranged = Enemy("Ranged", new Vector3(0f, 0f, 12f), 1f, AIMode.Ranged);
        ActionMelee polite = Add<ActionMelee>(ranged.gameObject, "m_isPolite", true);
        AIController companion = Creature("Companion", TeamType.Player, new Vector3(0f, 0f, 6f), typeof(AIController)).GetComponent<AIController>();
        Targetable foe = Creature("Foe", TeamType.Enemy, new Vector3(0f, 0f, 4f), typeof(AITarget)).GetComponent<Targetable>();
        Host.Frame();
        // Only the melee enemy holds the melee slot, so it may attack. The ranged enemy is refused
        // both before and after it takes the ranged slot.
        target.AITarget.MeleeAttacker = melee;

        Assert.True(m_aiManager.CanCombatantAttack(target, melee));
        Assert.False(m_aiManager.CanCombatantAttack(target, ranged));
        target.AITarget.RangedAttacker = ranged;
        Assert.False(m_aiManager.CanCombatantAttack(target, ranged));
        Assert.True(m_aiManager.CanCombatantAttack(target, melee));

        // The melee attacker is refused while the ranged enemy's polite action runs and again
        // while the player's ability runs. Completing each action restores it.
        polite.Begin();
        Assert.False(m_aiManager.CanCombatantAttack(target, melee));
        polite.Complete();
        repel.Begin();
        Assert.False(m_aiManager.CanCombatantAttack(target, melee));
        repel.Complete();

        // The companion is on the Player team and holds Foe's melee slot. A flying projectile from
        // the player's weapon ability with BlocksAI set is expected to hold the companion back but
        // not the enemy attacking the player.
        foe.AITarget.MeleeAttacker = companion;
        CombatProxyProjectile projectile = new CombatProxyProjectile { Effect = global::Player.Instance.InventoryData.Weapon.GetComponent<Ability>(), BlocksAI = true };
        CombatManager.Instance.Projectiles.Add(projectile);
        Assert.True(m_aiManager.CanCombatantAttack(target, melee));
        Assert.False(m_aiManager.CanCombatantAttack(foe, companion));
        // Passing true lets the companion attack anyway, and a projectile marked as expiring no
        // longer blocks.
        Assert.True(m_aiManager.CanCombatantAttack(foe, companion, true));
        projectile.IsExpiring = true;
        Assert.True(m_aiManager.CanCombatantAttack(foe, companion));
    }

    [Fact]
    public void AnAIRefsPrefabIsNullUntilItsPreloadIsWaitedForAndItsLinkResolvesThroughTheAssetManager()
    {
        // The prefab is kept inactive, and the test expects the preload to find it by the name
        // grunt in the bundle manager's asset list.
        GameObject prefab = new GameObject("grunt");
        prefab.SetActive(false);
        AI ai = prefab.AddComponent<AI>();
        Scene.Build("Bundles", a_object => Host.Set(a_object.AddComponent<AssetBundleManager>(), "m_assets", new List<Object> { prefab }));
        AIRef grunt = Scene.Build("Grunt", a_object => Host.Set(a_object.AddComponent<AIRef>(), "m_ai", "grunt")).GetComponent<AIRef>();
        grunt.AssetId = "grunt";
        Scene.Build("Assets", a_object => Host.Set(a_object.AddComponent<AssetManager>(), "m_aiRefs", new List<AIRef> { grunt }));
        AIRefLink link = new AIRefLink();
        // An unset link resolves to null, and once set it resolves to grunt, which the asset
        // manager lists.
        Assert.Null(link.Resolve());
        link.Set(grunt);
        Assert.Same(grunt, link.Resolve());

        // The preload is started and waited on by a coroutine. The prefab stays null until a frame
        // has passed, and clearing the preload makes it null again.
        grunt.Preload();
        grunt.StartCoroutine(grunt.WaitForPreload());
        Assert.Null(grunt.ResolveAIPrefab());
        Host.Frame();
        Assert.Same(ai, grunt.ResolveAIPrefab());
        grunt.ClearPreload();
        Assert.Null(grunt.ResolveAIPrefab());
    }
}
