/*
 * Records what happens during one combat. This covers damage the player takes, ability and
 * finisher uses, counters, reflects, ripostes, block bashes, armour breaks, and enemy and friendly
 * AIs spawned and killed, by creature type. Attach subscribes handlers to the player, its combat
 * components, the static Protection event and CombatManager. Each handler appends a creature type
 * or bumps a counter in m_data, and most also raise OnStatIncrease. Hits and kills are tallied per
 * equipment card id as well. Save and Load exchange m_data, and Init resets it.
 */
using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

public class CombatStats : MonoBehaviour
{
    static CombatStats m_instance;

    private Fentera.Data.CombatStatsData m_data;

    /// <summary>
    /// AIs already handled by OnTargetAdded. Init, Load and Detatch never clear it, so each AI is
    /// counted and subscribed at most once in this component's life.
    /// </summary>
    private readonly List<AI> m_attachedAIs = new List<AI>();

    /// <summary>
    /// Static, so listeners stay subscribed across instances. It receives the action, an equipment
    /// card id (empty when none applies) and the creature type as an int (-1 for ability use).
    /// </summary>
    public static StatIncreaseEvent OnStatIncrease;



    public static CombatStats Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Sum of every Damage.Amount reported by the player's Destroyable since the last Init or Load.
    /// </summary>
    public float PlayerTotalDamage
    {
        get { return m_data.PlayerTotalDamage; }
    }

    public int PlayerWeaponAbilityUse
    {
        get { return m_data.PlayerWeaponAbilityUse; }
    }

    public int PlayerArtifactAbilityUse
    {
        get { return m_data.PlayerArtifactAbilityUse; }
    }

    /// <summary>
    /// Sum of the two separately tracked ability counters.
    /// </summary>
    public int PlayerAbilityUse
    {
        get { return m_data.PlayerWeaponAbilityUse + m_data.PlayerArtifactAbilityUse; }
    }

    public int PlayerProneFinisherCount
    {
        get { return m_data.PlayerProneFinisher.Count; }
    }

    public int PlayerFlurryFinisherCount
    {
        get { return m_data.PlayerFlurryFinisher.Count; }
    }

    public int PlayerCounterCount
    {
        get { return m_data.PlayerCounter.Count; }
    }

    public int PlayerReflectCount
    {
        get { return m_data.PlayerReflect.Count; }
    }

    public int EnemyAISpawned
    {
        get { return m_data.EnemyAISpawned; }
    }

    /// <summary>
    /// Drops by one whenever an enemy is reanimated; see OnEnemyAIReanimated.
    /// </summary>
    public int EnemyAIKilledCount
    {
        get { return m_data.EnemyAIKilled.Count; }
    }

    public int FriendlyAISpawned
    {
        get { return m_data.FriendlyAISpawned; }
    }

    public int FriendlyAIKilledCount
    {
        get { return m_data.FriendlyAIKilled.Count; }
    }

    public int CompanionAbilityUse
    {
        get { return m_data.CompanionAbilityUse; }
    }

    /// <summary>
    /// Bitwise union of the types of every enemy counted by OnTargetAdded since the last Init or
    /// Load.
    /// </summary>
    public CreatureType EnemyCreatureTypes
    {
        get { return (CreatureType)m_data.EnemyCreatureTypes; }
    }

    /// <summary>
    /// These list properties return m_data's own lists, so anything added through them lands in the
    /// saved data.
    /// </summary>
    public List<int> EnemyAIKilled
    {
        get { return m_data.EnemyAIKilled; }
    }

    public List<int> PlayerRiposte
    {
        get { return m_data.PlayerRiposte; }
    }

    public List<int> PlayerProneFinisher
    {
        get { return m_data.PlayerProneFinisher; }
    }

    public List<int> PlayerFlurryFinisher
    {
        get { return m_data.PlayerFlurryFinisher; }
    }

    public List<int> PlayerBlockBash
    {
        get { return m_data.PlayerBlockBash; }
    }

    public List<int> PlayerArmourBreak
    {
        get { return m_data.PlayerArmourBreak; }
    }

    public List<int> PlayerHitBy
    {
        get { return m_data.PlayerHitBy; }
    }

    public List<int> PlayerCounter
    {
        get { return m_data.PlayerCounter; }
    }

    public List<int> PlayerReflect
    {
        get { return m_data.PlayerReflect; }
    }

    public Dictionary<string, List<int>> ItemKillTally
    {
        get { return m_data.ItemKillTally; }
    }

    public Dictionary<string, List<int>> ItemHitTally
    {
        get { return m_data.ItemHitTally; }
    }

    public bool WasTrapLevel
    {
        get { return m_data.WasTrapLevel; }
    }

    private void Awake()
    {
        m_instance = this;

        // Init runs here so m_data exists before any handler or property is used.
        Init();
    }

    private void OnDestroy()
    {
        // Detatch null-checks PlayerController and CombatManager, so it can run when either no
        // longer exists.
        Detatch();

        m_instance = null;
    }

    public void Init()
    {
        // Resets all counters and lists. Subscribed handlers and m_attachedAIs stay as they are.
        m_data = new CombatStatsData();
    }

    /// <summary>
    /// Returns a new CombatStatsData built from m_data, not the object this component keeps writing
    /// to.
    /// </summary>
    public CombatStatsData Save()
    {
        return new CombatStatsData(m_data);
    }

    public void Load(CombatStatsData a_data)
    {
        // After Load, AIs already in m_attachedAIs are still skipped by OnTargetAdded.
        m_data = new CombatStatsData(a_data);
    }

    /// <summary>
    /// Requires PlayerController, its Destroyable and CombatManager to exist, since none of them is
    /// null-checked here.
    /// </summary>
    public void Attach()
    {
        // Removing first stops handlers from being added twice when Attach is called again.
        // Removing a handler that was never added does nothing.
        Detatch();

        PlayerController playerController = PlayerController.Instance;

        Destroyable playerDestroyable = playerController.GetComponent<Destroyable>();
        playerDestroyable.OnDamaged += OnPlayerDamaged;

        playerController.OnHitBy += OnPlayerHitBy;
        playerController.OnHit += OnPlayerHit;
        playerController.OnAbilityUse += OnPlayerAbilityUse;
        playerController.OnReflected += OnPlayerReflect;
        playerController.OnCountered += OnPlayerCounter;

        PlayerCombat playerCombat = playerController.Combat;
        // Prone finishers use a subscribe method rather than an event field, so Detatch calls the
        // matching unsubscribe.
        playerCombat.Prone.SubscribeToFinishersOnHit(OnPlayerProneFinisher);

        PlayerCombatAttack finisherAttack = playerCombat.Flurry.FinisherAttack;
        finisherAttack.OnHit += OnPlayerFlurryFinisher;

        PlayerCombatAttack finisherAttackAlt = playerCombat.Flurry.FinisherAttackAlt;
        finisherAttackAlt.OnHit += OnPlayerFlurryFinisher;

        playerCombat.OnRiposteUsedEvent += OnPlayerRiposte;
        playerCombat.OnBlockBashEvent += OnPlayerBlockBash;
        playerController.OnCompanionAbility += OnCompanionAbility;

        Protection.OnProtectionBroken += HandleOnProtectionBroken;

        CombatManager combatManager = CombatManager.Instance;
        combatManager.OnTargetAdded += OnTargetAdded;
        List<Targetable> targets = CombatManager.Instance.Targets;

        // Targets that existed before Attach are replayed through OnTargetAdded so they are
        // counted and subscribed too; those already counted by an earlier Attach are skipped.
        for (int i = 0; i < targets.Count; i++)
        {
            Targetable target = targets[i];
            OnTargetAdded(target);
        }

        LevelManager levelManager = LevelManager.Instance;
        if (levelManager != null && levelManager.CurrentLevel != null)
        {
            // Captured on each Attach. It is false when there is no level manager or no current
            // level.
            m_data.WasTrapLevel = levelManager.CurrentLevel.IsTrapLevel;
        }
        else
        {
            m_data.WasTrapLevel = false;
        }
    }

    private void Detatch()
    {
        PlayerController playerController = PlayerController.Instance;

        if (playerController != null)
        {
            Destroyable playerDestroyable = playerController.GetComponent<Destroyable>();
            playerDestroyable.OnDamaged -= OnPlayerDamaged;

            playerController.OnHitBy -= OnPlayerHitBy;
            playerController.OnHit -= OnPlayerHit;
            playerController.OnAbilityUse -= OnPlayerAbilityUse;
            playerController.OnReflected -= OnPlayerReflect;
            playerController.OnCountered -= OnPlayerCounter;

            PlayerCombat playerCombat = playerController.Combat;
            playerCombat.Prone.UnSubscribeFromFinishersOnHit(OnPlayerProneFinisher);

            PlayerCombatAttack finisherAttack = playerCombat.Flurry.FinisherAttack;
            finisherAttack.OnHit -= OnPlayerFlurryFinisher;

            PlayerCombatAttack finisherAttackAlt = playerCombat.Flurry.FinisherAttackAlt;
            finisherAttackAlt.OnHit -= OnPlayerFlurryFinisher;

            playerCombat.OnRiposteUsedEvent -= OnPlayerRiposte;
            playerCombat.OnBlockBashEvent -= OnPlayerBlockBash;
            playerController.OnCompanionAbility -= OnCompanionAbility;
        }

        // The Protection event is static, so its handler is removed whether or not a player
        // exists.
        Protection.OnProtectionBroken -= HandleOnProtectionBroken;

        if (CombatManager.Instance != null)
        {
            CombatManager combatManager = CombatManager.Instance;
            combatManager.OnTargetAdded -= OnTargetAdded;
        }
    }

    private void OnPlayerBlockBash(PlayerCombatAttack a_attack, Targetable a_target)
    {
        // Targets without an AIController are ignored, as in the other handlers.
        if (a_target != null && a_target.AIController != null)
        {
            int creatureType = (int)a_target.AIController.CreatureType;
            PlayerBlockBash.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.BashBlock, string.Empty, creatureType);
            }
        }
    }

    private void HandleOnProtectionBroken(ICombatEffectContainer a_container, Protection a_protection)
    {
        // Counted for every broken protection raised, with no check on what broke it.
        int creatureType = (int)a_protection.Controller.CreatureType;
        PlayerArmourBreak.Add(creatureType);

        if (OnStatIncrease != null)
        {
            OnStatIncrease(EquipmentCard.ActionType.ArmourBreak, string.Empty, creatureType);
        }
    }

    private void OnPlayerHit(Hit a_hit)
    {
        // Requires a source and an AI target. The hit is tallied per item in ItemHitTally, not in
        // a flat list.
        if (a_hit.Source != null && a_hit.Target != null && a_hit.Target.AIController != null)
        {
            int creatureType = (int)a_hit.Target.AIController.CreatureType;
            // The top container identifies the item used. If it is not a MonoBehaviour, no tally
            // is made, but the event still fires with an empty id.
            MonoBehaviour topContainer = CombatUtils.GetTopContainer(a_hit.Effect.Container) as MonoBehaviour;
            string equipmentCardId = UpdateTargetTally(creatureType, topContainer, ref m_data.ItemHitTally);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.HitUsingThis, equipmentCardId, creatureType);
            }
        }
    }

    private void OnPlayerHitBy(Hit a_hit)
    {
        // Only hits from AI sources are recorded, under the attacker's creature type.
        if (a_hit.Source != null && a_hit.Source.AIController != null)
        {
            int creatureType = (int)a_hit.Source.AIController.CreatureType;
            PlayerHitBy.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.PlayerHit, string.Empty, creatureType);
            }
        }
    }

    /// <summary>
    /// Subscribes the given destroy and reanimate handlers to the AI's Destroyable, which the AI is
    /// expected to carry.
    /// </summary>
    private void AttachAI(AI a_ai, Destroyable.DestroyDelegate a_onAIDestroyed, Destroyable.ReanimateDelegate a_onAIReanimated)
    {
        Destroyable destroyable = a_ai.GetComponent<Destroyable>();
        destroyable.OnDestroyed += a_onAIDestroyed;
        destroyable.OnReanimated += a_onAIReanimated;
    }

    private void OnPlayerDamaged(Destroyable a_destroyable, Destroyable.Damage a_damage)
    {
        // Damage from any source, AI or not, is added.
        m_data.PlayerTotalDamage += a_damage.Amount;
    }

    private void OnPlayerAbilityUse(Ability a_ability, Targetable a_target)
    {
        // Weapon and Artifact are tested separately. An ability on neither kind of equipment, or
        // on no equipment, is ignored.
        Equipment equipment = a_ability.GetComponent<Equipment>();

        if (equipment != null)
        {
            Weapon weapon = equipment as Weapon;

            if (weapon != null)
            {
                m_data.PlayerWeaponAbilityUse++;

                if (OnStatIncrease != null)
                {
                    // -1 marks that no creature type applies to this event.
                    OnStatIncrease(EquipmentCard.ActionType.AbilityUse, weapon.Card.CardData.Id, -1);
                }
            }

            Artifact artifact = equipment as Artifact;

            if (artifact != null)
            {
                m_data.PlayerArtifactAbilityUse++;

                if (OnStatIncrease != null)
                {
                    OnStatIncrease(EquipmentCard.ActionType.AbilityUse, artifact.Card.CardData.Id, -1);
                }
            }
        }
    }

    private void OnPlayerProneFinisher(PlayerCombatAttack a_attack, Targetable a_target)
    {
        if (a_target != null && a_target.AIController != null)
        {
            int creatureType = (int)a_target.AIController.CreatureType;
            m_data.PlayerProneFinisher.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.ProneFinisher, string.Empty, creatureType);
            }
        }
    }

    private void OnPlayerFlurryFinisher(PlayerCombatAttack a_attack, Targetable a_target)
    {
        if (a_target != null && a_target.AIController != null)
        {
            // Recorded without raising OnStatIncrease. Both flurry finisher attacks feed this one
            // list.
            m_data.PlayerFlurryFinisher.Add((int)a_target.AIController.CreatureType);
        }
    }

    private void OnPlayerCounter(ICombatEffectContainer a_container, Targetable a_target)
    {
        // The creature type comes from the container's source rather than from a_target.
        Targetable source = a_container.Source;

        if (source != null && source.AIController != null)
        {
            int creatureType = (int)source.AIController.CreatureType;
            PlayerCounter.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.Counter, string.Empty, creatureType);
            }
        }
    }

    private void OnPlayerReflect(ICombatEffectContainer a_container, Targetable a_target)
    {
        Targetable source = a_container.Source;

        if (source != null && source.AIController != null)
        {
            int creatureType = (int)source.AIController.CreatureType;
            PlayerReflect.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.Reflect, string.Empty, creatureType);
            }
        }
    }

    private void OnPlayerRiposte(PlayerCombatAttack a_attack, Targetable a_target)
    {
        if (a_target != null && a_target.AIController != null)
        {
            int creatureType = (int)a_target.AIController.CreatureType;
            PlayerRiposte.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.Riposte, string.Empty, creatureType);
            }
        }
    }

    private void OnTargetAdded(Targetable a_target)
    {
        AI ai = a_target.GetComponent<AI>();

        // The m_attachedAIs check makes repeated calls for the same AI do nothing, which lets
        // Attach replay existing targets.
        if (ai != null && !m_attachedAIs.Contains(ai))
        {
            m_attachedAIs.Add(ai);

            // check if target is friendly. if true do not attach listeners and do not count it towards enemy count

            bool isEnemy = true;

            AISpawner spawner = ai.Spawner;

            // An AI is friendly only when it came from one of the encounter's friendly spawners,
            // so AIs without a spawner count as enemies. CombatEncounter.Instance is needed
            // whenever a spawner is present.
            if (spawner != null && CombatEncounter.Instance.FriendlySpawners.Contains(spawner))
            {
                isEnemy = false;
            }

            if (isEnemy)
            {
                m_data.EnemyAISpawned++;

                AttachAI(ai, OnEnemyAIDestroyed, OnEnemyAIReanimated);

                Creature creature = ai.GetComponent<Creature>();

                if (creature != null)
                {
                    CreatureType enemyCreatureTypes = EnemyCreatureTypes;
                    // ORs in this creature's type, so types 1 and 4 accumulate to 5.
                    enemyCreatureTypes = enemyCreatureTypes | creature.CreatureType;
                    m_data.EnemyCreatureTypes = (int)enemyCreatureTypes;
                }
            }
            else
            {
                // Companions still count toward FriendlyAISpawned, but their deaths are not
                // tracked through Destroyable.
                m_data.FriendlyAISpawned++;

                Controller controller = ai.GetComponent<Controller>();
                if (controller != null && controller.CreatureType == CreatureType.Companion)
                {
                    //Companion is managed by player controller onCompanionAbility rather than the usual destroyable
                    return;
                }

                AttachAI(ai, OnFriendlyAIDestroyed, OnFriendlyAIReanimated);
            }
        }
    }

    private void OnEnemyAIDestroyed(Destroyable a_destroyable, ICombatEffectContainer a_container)
    {
        AI ai = a_destroyable.GetComponent<AI>();

        if (ai != null)
        {
            // Reads the type from the AI's creature reference rather than from its controller.
            int creatureType = (int)ai.Ref.CreatureRef.CreatureType;
            m_data.EnemyAIKilled.Add(creatureType);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.KillUsingAnything, string.Empty, creatureType);
            }

            // KillUsingAnything always fires first. KillUsingItem fires only when the killing
            // effect has a MonoBehaviour top container.
            UpdateItemKill(creatureType, a_container);
        }
    }

    private void UpdateItemKill(int a_targetId, ICombatEffectContainer a_container)
    {
        ICombatEffectContainer topContainer = CombatUtils.GetTopContainer(a_container);

        if (topContainer != null && topContainer is MonoBehaviour)
        {
            string equipmentCardId = UpdateTargetTally(a_targetId, topContainer as MonoBehaviour, ref m_data.ItemKillTally);

            if (OnStatIncrease != null)
            {
                OnStatIncrease(EquipmentCard.ActionType.KillUsingItem, equipmentCardId, a_targetId);
            }
        }
    }

    /// <summary>
    /// Credits the container's Equipment card, or else the player's equipped weapon card. It
    /// returns an empty id and records nothing when the container is null. The target is appended
    /// to that id's list, which is created on first use, so repeats accumulate: two hits on type 3
    /// with one weapon give [3,3].
    /// </summary>
    private string UpdateTargetTally(int a_targetId, MonoBehaviour a_topContainer, ref Dictionary<string, List<int>> a_dataDictionary)
    {
        string id = string.Empty;

        if (a_topContainer != null)
        {
            Equipment equipment = a_topContainer.GetComponent<Equipment>();

            if (equipment != null)
            {
                id = equipment.Card.CardData.Id;
            }
            else
            {
                id = Player.Instance.InventoryData.Weapon.Card.CardData.Id;
            }

            List<int> list;

            if (!a_dataDictionary.TryGetValue(id, out list))
            {
                list = new List<int>();
            }

            list.Add(a_targetId);
            a_dataDictionary[id] = list;
        }

        return id;
    }

    private void OnEnemyAIReanimated(Destroyable a_destroyable)
    {
        AI ai = a_destroyable.GetComponent<AI>();

        if (ai != null)
        {
            // List.Remove drops only the first matching entry, so a revived enemy removes one kill
            // of its type, not necessarily its own; [2,5,2] becomes [5,2].
            m_data.EnemyAIKilled.Remove((int)ai.Ref.CreatureRef.CreatureType);
        }
    }

    private void OnFriendlyAIDestroyed(Destroyable a_destroyable, ICombatEffectContainer a_container)
    {
        AI ai = a_destroyable.GetComponent<AI>();
        if (ai != null)
        {
            m_data.FriendlyAIKilled.Add((int)ai.Ref.CreatureRef.CreatureType);
        }
    }

    private void OnFriendlyAIReanimated(Destroyable a_destroyable)
    {
        AI ai = a_destroyable.GetComponent<AI>();
        if (ai != null)
        {
            m_data.FriendlyAIKilled.Remove((int)ai.Ref.CreatureRef.CreatureType);
        }
    }

    private void OnCompanionAbility(Targetable a_targetable)
    {
        // Companion actions are counted here instead of through Destroyable handlers.
        m_data.CompanionAbilityUse++;
    }

    public delegate void StatIncreaseEvent(EquipmentCard.ActionType a_actionType, string a_equipmentId, int a_creatureId);
}
