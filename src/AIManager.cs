/*
 * Coordinates how AI combatants share attacks on a target, from a single scene instance exposed
 * through Instance. Combatants are registered and removed through AddCombatant/RemoveCombatant,
 * which keep per-team power totals and target lists; the power total scales the configured AI
 * timers. Attack permission rests on two slots per AITarget, MeleeAttacker and RangedAttacker: the
 * attack callbacks release a slot into LastMeleeAttacker/LastRangedAttacker, and
 * CanCombatantAttack grants an attack only to the AI in the slot matching its mode.
 * GetIdealBanditMode picks melee or ranged from the health and ring membership of Empire
 * combatants around the same target.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AIManager : MonoBehaviour
{
  #region Inner Types

  /// <summary>
  /// Pairs a faction mask with its own radius set; GetFactionAIData matches entries by bitwise
  /// overlap, so one entry can cover several factions.
  /// </summary>
  [Serializable]
  public  class FactionRadius
  {
    public CreatureType faction;
    public AIManagerData data;
  }

  /// <summary>
  /// Per-faction pair of modifiable bounds, both starting at 1; Awake creates one for every
  /// CreatureType value.
  /// </summary>
  public class BeatMultiplier
  {
    public ModifiableFloat Min = new ModifiableFloat(1f);
    public ModifiableFloat Max = new ModifiableFloat(1f);
  }

  /// <summary>
  /// Inspector-tuned distance bands, read-only outside the inspector; the defaults grow outward as
  /// 2, 4, 10, 15 and 25 from the target radius to the relax radius.
  /// </summary>
  [Serializable]
  public class AIManagerData
  {
    [SerializeField] private float m_targetRadius = 2.0f;

    [SerializeField] private float m_innerRadius = 4.0f;
    [SerializeField] private float m_outerRadius = 10.0f;

    [SerializeField] private float m_rangedRadius = 15.0f;
    [SerializeField] private float m_relaxRadius = 25.0f;

    public float TargetRadius   { get { return m_targetRadius; } }

    public float InnerRadius    { get { return m_innerRadius; } }
    public float OuterRadius    { get { return m_outerRadius; } }

    public float RangedRadius   { get { return m_rangedRadius; } }
    public float RelaxRadius    { get { return m_relaxRadius; } }
  }
  #endregion

  #region Member Fields

  /// <summary>
  /// Fallback radius set returned by GetFactionAIData when no faction entry overlaps the requested
  /// faction.
  /// </summary>
  [SerializeField] private AIManagerData m_normalAIData;
  [SerializeField] private FactionRadius[] m_factionAIData;

  [SerializeField] private AIBeatData m_beatData;

  [SerializeField] private AIAttackTiming m_attackTimingRanged;
  
  /// <summary>
  /// Inspector list of timers, indexed by id into m_timersById during Awake.
  /// </summary>
  [SerializeField] private AITimer[] m_timers;

  /// <summary>
  /// Grace durations after snare, knockdown and stun, a bonus-window cooldown and a combo-counter
  /// delay, exposed as the matching properties below.
  /// </summary>
  [SerializeField]
  private ModifiableFloat m_timeAfterSnareUntilNormalAttacks     = 1.0f;
  [SerializeField]
  private ModifiableFloat m_timeAfterKnockdownUntilNormalAttacks = 1.0f;
  [SerializeField]
  private ModifiableFloat m_timeAfterStunUntilNormalAttacks      = 5.0f;
  [SerializeField]
  private ModifiableFloat m_timeStunBonusWindowCooldown          = 8.0f;
  [SerializeField]
  private ModifiableFloat m_timeComboCounterAIDelay              = 1.5f;
  public  bool DrawGizmosNormal = true;
  public  bool LogPlayerAITarget = false;

  /// <summary>
  /// Filled once in Awake; GetAITimerValue looks timers up here and returns 0 for an unknown id.
  /// </summary>
  private Dictionary<string, AITimer> m_timersById = new Dictionary<string, AITimer>();

  /// <summary>
  /// Sum of AIPower for each team's registered AIs, keyed by the TeamType cast to int; AddCombatant
  /// adds and RemoveCombatant subtracts.
  /// </summary>
  private Dictionary<int, float>  m_powerByTeamType = new Dictionary<int, float>();
  /// <summary>
  /// Targets registered under the attacking AI's team; each AddCombatant call appends one entry, so
  /// a target attacked by three AIs of one team appears three times.
  /// </summary>
  private Dictionary<int, List<Targetable>>  m_targetablesByTeamType = new Dictionary<int, List<Targetable>>();

  /// <summary>
  /// One BeatMultiplier per CreatureType value, created in Awake and shared by every caller of
  /// GetFactionBeatMultiplier.
  /// </summary>
  private Dictionary<CreatureType, BeatMultiplier> m_beatMultipliersByFaction = new Dictionary<CreatureType, BeatMultiplier>();

  /// <summary>
  /// Set in Awake and cleared in OnDestroy; if several managers wake, the last one to run Awake is
  /// the one returned.
  /// </summary>
  private static AIManager m_instance;

  /// <summary>
  /// Starts true and is changed only through the RapidAttacks property.
  /// </summary>
  private bool m_rapidAttacks = true;
  #endregion

  #region Properties

  public static AIManager     Instance                            { get { return m_instance; } }

  public  ModifiableFloat     TimeAfterSnareUntilNormalAttacks    { get { return m_timeAfterSnareUntilNormalAttacks; } }
  public  ModifiableFloat     TimeAfterKnockdownUntilNormalAttacks{ get { return m_timeAfterKnockdownUntilNormalAttacks; } }
  public  ModifiableFloat     TimeAfterStunUntilNormalAttacks     { get { return m_timeAfterStunUntilNormalAttacks; } }

  /// <summary>
  /// Backed by m_timeStunBonusWindowCooldown, so inspector edits to that field change this value.
  /// </summary>
  public  ModifiableFloat     TimeFlurryBonusWindowCooldown       { get { return m_timeStunBonusWindowCooldown; } }
  public  ModifiableFloat     TimeComboCounterAIDelay             { get { return m_timeComboCounterAIDelay; } }

  /// <summary>
  /// Scans entries in array order and returns the first whose faction mask shares any bit with
  /// a_faction. For example, with entries for A and A|B, a query for B skips the first and returns
  /// the second; with no overlap the normal data is returned.
  /// </summary>
  public  AIManagerData       GetFactionAIData(CreatureType a_faction)
  {
    for (int i = 0; i < m_factionAIData.Length; ++i)
    {
      if ((m_factionAIData[i].faction & a_faction) != 0)
      {
        return m_factionAIData[i].data;
      }
    }

    return m_normalAIData;
  }
  public AIManagerData       NormalAIData                        { get { return m_normalAIData; } }

  public AIBeatData           BeatData                            { get { return m_beatData; } }

  public AIAttackTiming       AttackTimingRanged                  { get { return m_attackTimingRanged; } }

  public bool                 RapidAttacks
  {
    get { return m_rapidAttacks;  }
    set { m_rapidAttacks = value; }
  }
  #endregion
  
  #region MonoBehaviour Interface
  /// <summary>
  /// Builds the lookup tables before other objects query the manager through Instance.
  /// </summary>
  private void Awake()
  {
    m_instance = this;

    for (int i = 0; i < m_timers.Length; ++i)
    {
      // Dictionary.Add throws on a duplicate or null timer id, so every id in m_timers must be
      // unique.
      m_timersById.Add(m_timers[i].id, m_timers[i]);
    }

    // Enum.GetValues yields the declared values, so combined flag values not declared in the enum
    // get no multiplier entry.
    Array creatureTypes = Enum.GetValues(typeof(CreatureType));
    for (int creatureTypeIndex = 0; creatureTypeIndex < creatureTypes.Length; ++creatureTypeIndex)
    {
      CreatureType creatureType = (CreatureType)creatureTypes.GetValue(creatureTypeIndex);
      m_beatMultipliersByFaction.Add(creatureType, new BeatMultiplier());
    }
  }

  private void OnDestroy()
  {
    // Clearing the instance makes Instance return null after destruction, so callers should test
    // it before use.
    m_instance = null;
  }
  #endregion

  #region Listeners
  /// <summary>
  /// Registers a_ai against a_target: adds it to the target's AI list, notifies the target, adds
  /// the AI's power to its team total and appends the target to that team's list. Nothing happens
  /// when a_target is null.
  /// </summary>
  public void AddCombatant(Targetable a_target, AIController a_ai)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;
      target.AI.Add(a_ai);
      target.OnAIAdded(a_ai);

      // The team comes from the attacking AI's own Targetable, not from a_target, so a_ai must
      // carry a Targetable component.
      int team = (int)a_ai.GetComponent<Targetable>().Team;
      if (!m_powerByTeamType.ContainsKey(team))
      {
        m_powerByTeamType.Add(team, 0);
      }
      m_powerByTeamType[team] += a_ai.AIPower;

      if (!m_targetablesByTeamType.ContainsKey(team))
      {
        m_targetablesByTeamType.Add(team, new List<Targetable>());
      }
      m_targetablesByTeamType[team].Add(a_target);
    }
  }

  /// <summary>
  /// Reverses AddCombatant: frees any attack slot a_ai holds, notifies the target and subtracts its
  /// power; the guards skip teams that were never registered.
  /// </summary>
  public void RemoveCombatant(Targetable a_target, AIController a_ai)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;
      target.AI.Remove(a_ai);
      // Moving the holder to LastMeleeAttacker frees the slot so another AI can take the next
      // melee attack.
      if (target.MeleeAttacker == a_ai)
      {
        target.LastMeleeAttacker = target.MeleeAttacker;
        target.MeleeAttacker = null;
      }
      if (target.RangedAttacker == a_ai)
      {
        target.LastRangedAttacker = target.RangedAttacker;
        target.RangedAttacker = null;
      }
      target.OnAIRemoved(a_ai);
      
      int team = (int)a_ai.GetComponent<Targetable>().Team;
      if (m_powerByTeamType.ContainsKey( team ))
      {
        m_powerByTeamType[team] -= a_ai.AIPower;
      }

      if (m_targetablesByTeamType.ContainsKey(team))
      {
        // List.Remove drops a single occurrence, matching the single entry each AddCombatant call
        // appended.
        m_targetablesByTeamType[team].Remove(a_target);
      }
    }
  }

  /// <summary>
  /// Counts registered entries, so a target added by several AIs of this team is counted once per
  /// AI; returns 0 for a team that never registered.
  /// </summary>
  public int GetNumCombatants(TeamType a_team)
  {
    List<Targetable> targetables;
    if (m_targetablesByTeamType.TryGetValue((int)a_team, out targetables))
    {
      return targetables.Count;
    }

    return 0;
  }
  
  /// <summary>
  /// Passes the team's summed AI power to the timer, so the same timer id yields team-dependent
  /// values; an unknown id gives 0.
  /// </summary>
  public float GetAITimerValue(TeamType a_team, string a_id)
  {
    AITimer timer;
    if (m_timersById.TryGetValue(a_id, out timer))
    {
      return timer.GetTime(GetAIPower(a_team));
    }

    return 0.0f;
  }
  
  /// <summary>
  /// Returns 0 for a team with no registered combatants.
  /// </summary>
  private float GetAIPower(TeamType a_team)
  {
    float result;
    if(m_powerByTeamType.TryGetValue((int)a_team, out result))
    {
      return result;
    }

    return 0.0f;
  }

  /// <summary>
  /// Schedules the target's next attack time with the added delay unless the caller asks to ignore
  /// attack timing; a null target does nothing.
  /// </summary>
  public void OnTargetableCounter(Targetable a_target, float a_addedTime, bool a_ignoreAttackTiming)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;
      if (!a_ignoreAttackTiming)
      {
        target.TriggerNextAttackTime(a_addedTime);
      }
    }
  }

  /// <summary>
  /// Pushes back the target's next attack time; with the default of 0 the delay amount comes only
  /// from AITarget's own handling.
  /// </summary>
  public void DelayNextAttack(Targetable a_target, float a_addedTime = 0.0f)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;
      target.DelayNextAttackTime( a_addedTime );
    }
  }

  /// <summary>
  /// Only the AI currently holding the melee slot is acted on: its faction becomes LastBeatFaction
  /// and the slot is freed into LastMeleeAttacker.
  /// </summary>
  public void OnCombatantMeleeAttack(Targetable a_target, AIController a_ai, bool a_completed)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;
      if (target.MeleeAttacker == a_ai)
      {
        target.LastBeatFaction = target.MeleeAttacker.CreatureType;
        
        target.LastMeleeAttacker = target.MeleeAttacker;
        target.MeleeAttacker = null;
      }
    }
  }

  /// <summary>
  /// Reports an evade to the target only for polite-combat AIs that hold the melee slot.
  /// </summary>
  public void TargetEvaded(Targetable a_target, AIController a_ai)
  {
    if (a_ai.PoliteCombat && a_target != null)
    {
      AITarget target = a_target.AITarget;
      if (target.MeleeAttacker == a_ai)
      {
        target.TargetEvaded();
      }
    }
  }
        
  /// <summary>
  /// Resets the target's next attack time with no added delay, but only for a polite-combat AI with
  /// a target and when the trigger is not ignored.
  /// </summary>
  public void TriggerNextAttackTime(Targetable a_target, AIController a_ai, bool a_ignoreTrigger)
  {
    if( a_ignoreTrigger == true
      || a_ai == null
      || a_ai.PoliteCombat == false
      || a_target == null )
    {
      return;
    }
    
    AITarget target = a_target.AITarget;
    target.TriggerNextAttackTime( 0f );
  }

  /// <summary>
  /// Mirror of OnCombatantMeleeAttack for the ranged slot, recording the beat faction and freeing
  /// RangedAttacker.
  /// </summary>
  public void OnCombatantRangedAttack(Targetable a_target, AIController a_ai, bool a_resetTime)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;
      if (target.RangedAttacker == a_ai)
      {
        target.LastBeatFaction = target.RangedAttacker.CreatureType;

        target.LastRangedAttacker = target.RangedAttacker;
        target.RangedAttacker = null;
      }
    }
  }

  /// <summary>
  /// ReferenceEquals skips Unity's overloaded null check, so a destroyed but still referenced
  /// Targetable is treated as present here, unlike the != null checks elsewhere.
  /// </summary>
  public bool IsCombatantInMeleeInner(Targetable a_target, AIController a_ai)
  {
    if (!ReferenceEquals(a_target, null))
    {
      AITarget target = a_target.AITarget;
      return target.MeleeInner.Contains(a_ai);
    }
    return false;
  }
  /// <summary>
  /// The AITarget overloads have no null check, so a_target must be non-null.
  /// </summary>
  public bool IsCombatantInMeleeInner(AITarget a_target, AIController a_ai)
  {
    return a_target.MeleeInner.Contains(a_ai);
  }
  public bool IsCombatantInMeleeOuter(Targetable a_target, AIController a_ai)
  {
    if (!ReferenceEquals(a_target, null))
    {
      AITarget target = a_target.AITarget;
      return target.MeleeOuter.Contains(a_ai);
    }
    return false;
  }
  public bool IsCombatantInMeleeOuter(AITarget a_target, AIController a_ai)
  {
    return a_target.MeleeOuter.Contains(a_ai);
  }
  public bool IsCombatantInRanged(Targetable a_target, AIController a_ai)
  {
    if (!ReferenceEquals(a_target, null))
    {
      AITarget target = a_target.AITarget;
      return target.Ranged.Contains(a_ai);
    }
    return false;
  }
  public bool IsCombatantInRanged(AITarget a_target, AIController a_ai)
  {
    return a_target.Ranged.Contains(a_ai);
  }
  public bool IsCombatantLookingToAttack(Targetable a_target, AIController a_ai)
  {
    if (!ReferenceEquals(a_target, null))
    {
      AITarget target = a_target.AITarget;
      return IsCombatantLookingToAttack(target, a_ai);
    }
    return false;
  }
  /// <summary>
  /// True only when a_ai holds the slot for its current mode; any mode other than Melee or Ranged,
  /// such as AIMode.None, throws NotSupportedException.
  /// </summary>
  public bool IsCombatantLookingToAttack(AITarget a_target, AIController a_ai)
  {
    switch (a_ai.Mode)
    {
      case AIMode.Melee:
        return ReferenceEquals(a_target.MeleeAttacker, a_ai);
      case AIMode.Ranged:
        return ReferenceEquals(a_target.RangedAttacker, a_ai);
      default:
        throw new NotSupportedException();
    }
  }

  /// <summary>
  /// A null target returns true, letting an AI with no target attack freely.
  /// </summary>
  public bool CanCombatantAttack(Targetable a_target, AIController a_ai, bool a_ignoreActiveProjectiles = false)
  {
    if (!ReferenceEquals(a_target, null))
    {
      AITarget target = a_target.AITarget;
      return CanCombatantAttack(target, a_ai, a_ignoreActiveProjectiles);
    }
    return true;
  }
  public bool CanCombatantAttack(AITarget a_target, AIController a_ai, bool a_ignoreActiveProjectiles = false)
  {
    // A repellent target blocks every combatant regardless of slots.
    if( a_target.IsTargetRepellent() == true)
    {
      return false;
    }

    switch (a_ai.Mode)
    {
      case AIMode.Melee:
        // Each mode passes its own slot first and the opposite slot second; the final flag tells
        // CanAttack whether the asking AI is ranged.
        return CanAttack(a_ai, a_target.MeleeAttacker, a_target.RangedAttacker, false, a_ignoreActiveProjectiles);
      case AIMode.Ranged:
        return CanAttack(a_ai, a_target.RangedAttacker, a_target.MeleeAttacker, true, a_ignoreActiveProjectiles);
      default:
        throw new NotSupportedException();
    }
  }
  #endregion
  
  #region AI Managment
  /// <summary>
  /// Chooses melee or ranged for a_ai by counting Empire combatants in the target's inner melee,
  /// outer melee and ranged rings, then branching on which ring a_ai is in and its own health. A
  /// null target keeps the AI's current mode.
  /// </summary>
  public AIMode GetIdealBanditMode(Targetable a_target, AIController a_ai)
  {
    if (a_target != null)
    {
      AITarget target = a_target.AITarget;

      Destroyable destroyable = a_ai.GetComponent<Destroyable>();
      // An AI without a Destroyable never counts as low health.
      bool lowHealth = destroyable != null ? destroyable.HealthRatio < 0.5f : false;

      // Inner ring: low-health Empires and Empires with a mode other than None. Outer and ranged
      // rings: Empires at half health or above, or with no Destroyable. Ranged ring only: Empires
      // not in ranged mode.
      int numInnerMeleeEmpiresLowHealth = 0;
      int numOuterMeleeEmpiresTotal = 0;
      int numRangedEmpiresTotal = 0;
      int numRangedEmpiresNotInRangedMode = 0;
      int numInnerMeleeEmpiresTotal = 0;

      int innerMeleeCount = target.MeleeInner.size;
      for (int i = 0; i < innerMeleeCount; ++i)
      {
        AIController combatant = target.MeleeInner[i];
        if (combatant.CreatureType == CreatureType.Empire)
        {
          // Count Lowhealth Empires
          Destroyable combatantDestroyable = combatant.GetComponent<Destroyable>();
          if (combatantDestroyable != null)
          {
            if (combatantDestroyable.HealthRatio < 0.5f)
            {
              ++numInnerMeleeEmpiresLowHealth;
            }
          }

          // Count Melee Empires
          if (combatant.Mode != AIMode.None)
          {
            ++numInnerMeleeEmpiresTotal;
          }
        }
      }

      // Count OuterMelee Empires 
      int outerMeleeCount = target.MeleeOuter.size;
      for (int i = 0; i < outerMeleeCount; ++i)
      {
        AIController combatant = target.MeleeOuter[i];
        if (combatant.CreatureType == CreatureType.Empire)
        {
          // Count Empires with at least half health.
          Destroyable combatantDestroyable = combatant.GetComponent<Destroyable>();
          // Non-Empire combatants in the outer ring are counted too, so this total covers more
          // than Empires.
          if (combatantDestroyable == null || combatantDestroyable.HealthRatio >= 0.5f)
          {
            ++numOuterMeleeEmpiresTotal;
          }
        }
        else
        {
          ++numOuterMeleeEmpiresTotal;
        }
      }

      // Count Ranged Empires
      int rangedCount = target.Ranged.size;
      for (int i = 0; i < rangedCount; ++i)
      {
        AIController combatant = target.Ranged[i];
        if (combatant.CreatureType == CreatureType.Empire)
        {
          // Count Empires in range with at least half health
          Destroyable combatantDestroyable = combatant.GetComponent<Destroyable>();
          if (combatantDestroyable == null || combatantDestroyable.HealthRatio >= 0.5f)
          {
            ++numRangedEmpiresTotal;
          }

          // Count how many empires in range are not in ranged mode
          if (combatant.Mode != AIMode.Ranged)
          {
            ++numRangedEmpiresNotInRangedMode;
          }
        }
      }


      // Check mode
      if (target.MeleeInner.Contains(a_ai))
      {
        // A low-health inner AI backs off when the outer and ranged healthy counts exceed the
        // active inner Empires; for example 2 outer + 1 ranged - 2 inner = 1 > 0 gives Ranged.
        if (lowHealth && numOuterMeleeEmpiresTotal + numRangedEmpiresTotal - numInnerMeleeEmpiresTotal > 0)
        {
          return AIMode.Ranged;
        }

        return AIMode.Melee; // Otherwise we melee.
      }

      if (target.MeleeOuter.Contains(a_ai))
      {
        // An outer-ring AI steps in to melee when any inner Empire is below half health; otherwise
        // it stays ranged.
        if (numInnerMeleeEmpiresLowHealth > 0)
        {
          return AIMode.Melee;
        }

        return AIMode.Ranged;
      }

      // Not in a melee ring yet

      if (lowHealth)
      {
        // A low-health AI outside the rings goes ranged as soon as any healthy outer or ranged
        // combatant exists.
        if (numOuterMeleeEmpiresTotal > 0 || numRangedEmpiresTotal > 0)
        {
          return AIMode.Ranged;
        }
      }
      else
      {
        // A healthy AI outside the rings melees when the outer ring is empty and low-health inner
        // Empires outnumber ranged-ring Empires not in ranged mode, e.g. 2 - 1 = 1 > 0.
        if ((numOuterMeleeEmpiresTotal == 0) && numInnerMeleeEmpiresLowHealth - numRangedEmpiresNotInRangedMode > 0)
        {
          return AIMode.Melee;
        }
      }

      // Already try to get melee ready even when not in there yet.
      AITarget aiTarget = target.Targetable.GetComponent<AITarget>();
      if (aiTarget != null)
      {
        // Free inner slots are compared against ranged-ring Empires not yet in ranged mode; with 3
        // allowed, 1 in the ring and 1 such Empire, 2 > 1 gives Melee.
        if ((aiTarget.AIAllowedInInnerCircle - target.MeleeInner.size) > numRangedEmpiresNotInRangedMode)
        {
          return AIMode.Melee;
        }
      }

      return AIMode.Ranged;
    }
    
    // Without a target the AI keeps the mode it already has.
    return a_ai.Mode;
  }

  /// <summary>
  /// Grants an attack only to the AI holding a_attacker's slot, then blocks it while the opposite
  /// slot is busy or an allied projectile is in flight.
  /// </summary>
  private bool CanAttack(AIController a_ai, AIController a_attacker, AIController a_otherAttacker, bool a_isRanged, bool a_ignoreActiveProjectiles)
  {
    if (!ReferenceEquals(a_attacker, a_ai))
    {
      return false;
    }

    // When the other slot holds an AI with an Actor, a ranged attacker is refused outright, while
    // a melee attacker is refused only if that AI's running combat action is polite.
    if (!ReferenceEquals(a_otherAttacker, null))
    {
      Actor actor = a_otherAttacker.GetComponent<Actor>();
      if (!ReferenceEquals(actor, null))
      {
        if (a_isRanged)
        {
          return false;
        }

        IActionAICombat polite = actor.GetRunningAction<IActionAICombat>();
        if (polite != null && polite.IsPolite)
        {
          return false;
        }
      }
    }
      
    // Skips only the projectile scan; the slot checks above still apply.
    if( a_ignoreActiveProjectiles == true )
    {
      return true;
    }

    Targetable targetable = a_ai.GetComponent<Targetable>();
    List<CombatProxyProjectile> projectiles = CombatManager.Instance.Projectiles;
    for (int i = 0; i < projectiles.Count; ++i)
    {
      CombatProxyProjectile projectile = projectiles[i];
      // Any live, unreflected, AI-blocking projectile whose effect source is an ally of this AI
      // stops the attack, keeping allies from firing over their own shots.
      if (!projectile.IsExpiring && !projectile.IsReflected && projectile.BlocksAI && targetable.IsAlly(projectile.Effect.Source))
      {
        return false;
      }
    }

    return true;
  }

  /// <summary>
  /// Returns the shared multiplier created in Awake, or null for a value with no entry, such as a
  /// combined flag value.
  /// </summary>
  public BeatMultiplier GetFactionBeatMultiplier( CreatureType a_creatureType )
  {
    BeatMultiplier returnValue;
    m_beatMultipliersByFaction.TryGetValue( a_creatureType, out returnValue );
    return returnValue;
  }
  #endregion
}
