/*
 * Runs a player's weapon or artifact ability as a single action, from aim or target selection
 * through animation, hit and cleanup. Begin picks a target or spawns a pooled throw helper and
 * camera target, faces the actor, stops the NavMeshAgent and hooks root motion and animation
 * events. Process keeps the actor turned toward the target, drives the throw helper until the
 * throw is released, and starts locomotion once the animation allows it. Animation events set the
 * flags the action exposes and apply the hit. Complete, reached from the out-animation exit or an
 * outside call, reverses every hook and counter that Begin added.
 */
using System;
using Fentera;
using Fentera.Cameras;
using UnityEngine;
using UnityEngine.AI;

public class ActionAbility : global::Fentera.Action, IActionMove, IActionTransition, IActionResult, IActionTarget, IActionRepel
{
	public bool CanTransition
	{
		get
		{
			return this.m_canTransition;
		}
	}

	public bool HasReachedPointOfNoReturn
	{
		get
		{
			return this.m_hasReachedPointOfNoReturn;
		}
	}

	public bool Result
	{
		get
		{
			return this.m_result;
		}
	}

	public Targetable Target
	{
		get
		{
			return this.m_target;
		}
	}

	/// <summary>
	/// Constant for every use of this action; the value is not derived from any state.
	/// </summary>
	public int Repellent
	{
		get
		{
			return 2;
		}
	}

	public bool Moving
	{
		get
		{
			return true;
		}
	}

	public bool IsThrow
	{
		get
		{
			return this.m_isThrow;
		}
	}

	private PlayerController Controller
	{
		get
		{
			return base.Actor.GetComponent<PlayerController>();
		}
	}

	private AnimatorProxy Animator
	{
		get
		{
			return this.Controller.Animator;
		}
	}

	private NavMeshAgent NavMeshAgent
	{
		get
		{
			return base.Actor.GetComponent<NavMeshAgent>();
		}
	}

	private Targetable Targetable
	{
		get
		{
			return base.Actor.GetComponent<Targetable>();
		}
	}

	private Model Model
	{
		get
		{
			return this.m_controller.Model;
		}
	}

	/// <summary>
	/// This and the next three properties all switch on m_abilitySource, and each throws
	/// NotSupportedException for any source other than Weapon or Artifact.
	/// </summary>
	private InputHintsUI.HintType HintType
	{
		get
		{
			switch (this.m_abilitySource)
			{
			case AbilitySource.Weapon:
				return InputHintsUI.HintType.WeaponAbility;
			case AbilitySource.Artifact:
				return InputHintsUI.HintType.ArtifactThrow;
			default:
				throw new NotSupportedException();
			}
		}
	}

	private Ability Ability
	{
		get
		{
			switch (this.m_abilitySource)
			{
			case AbilitySource.Weapon:
				return this.m_controller.Inventory.Weapon.GetComponent<Ability>();
			case AbilitySource.Artifact:
				return this.m_controller.Inventory.Artifact.GetComponent<Ability>();
			default:
				throw new NotSupportedException();
			}
		}
	}

	private Equipment AbilityEquipment
	{
		get
		{
			switch (this.m_abilitySource)
			{
			case AbilitySource.Weapon:
				return this.m_controller.Inventory.Weapon;
			case AbilitySource.Artifact:
				return this.m_controller.Inventory.Artifact;
			default:
				throw new NotSupportedException();
			}
		}
	}

	private InputButton AbilityButton
	{
		get
		{
			switch (this.m_abilitySource)
			{
			case AbilitySource.Weapon:
				return InputButton.Weapon;
			case AbilitySource.Artifact:
				return InputButton.Artifact;
			default:
				throw new NotSupportedException();
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		this.m_controller = base.Actor.GetComponent<PlayerController>();
		this.m_destroyable = base.Actor.GetComponent<Destroyable>();
	}

	public override bool Begin()
	{
		if (!base.Begin())
		{
			return false;
		}
		// Per-run state is cleared here because one component instance is reused for every
		// activation.
		this.m_target = null;
		this.m_targetPosition = null;
		this.m_throwTarget = null;
		this.m_artifactHandVisible = false;
		this.m_canThrow = false;
		this.m_singleTargetMode = false;
		this.m_hintType = this.HintType;
		Ability ability = this.Ability;
		Vector3 aimDirection = base.Actor.transform.forward;
		AbilityRanged abilityRanged = ability as AbilityRanged;
		if (abilityRanged != null)
		{
			// Ranged abilities aim along the move stick rather than the actor's facing; a zero
			// stick falls back to facing with the search cone widened by 360 degrees, so an Angle
			// of 60 is passed as 420.
			Vector2 relativeAxis = InputManager.Instance.GetRelativeAxis(InputAxis.Move);
			aimDirection = new Vector3(relativeAxis.x, 0f, relativeAxis.y).normalized;
			float extraSearchAngle = 0f;
			if (aimDirection.magnitude == 0f)
			{
				aimDirection = this.Actor.transform.forward;
				extraSearchAngle = 360f;
			}
			Targetable targetable = this.Targetable;
			this.m_target = TargetUtils.FindTarget(targetable, aimDirection, abilityRanged.Range, abilityRanged.Angle + extraSearchAngle, false, ActionMelee.Mode.Attack);
			if (this.m_target != null)
			{
				// Once a target is found, aim runs between the two aim transforms, so later facing
				// uses the real line to the target.
				aimDirection = (this.m_target.AimTransform.position - targetable.AimTransform.position).normalized;
			}
		}
		AbilityThrown abilityThrown = ability as AbilityThrown;
		this.m_isThrow = (abilityThrown != null);
		if (this.m_isThrow)
		{
			Transform actorTransform = this.ActorTransform;
			Vector3 position = actorTransform.position;
			PlayerCombatThrowHelper helperPrefab;
			switch (abilityThrown.Mode)
			{
			case AbilityThrown.TargetMode.Single:
			case AbilityThrown.TargetMode.SingleProjectile:
				helperPrefab = this.m_controller.Combat.TargetHelperPrefab;
				break;
			case AbilityThrown.TargetMode.Area:
			default:
				helperPrefab = this.m_controller.Combat.ThrowHelperPrefab;
				break;
			}
			this.m_throwHelper = (PoolManager.Instance[helperPrefab].Get(position, Quaternion.identity) as PlayerCombatThrowHelper);
			this.m_throwHelper.Init(abilityThrown.Mode, abilityThrown.Range, abilityThrown.Radius, this.NavMeshAgent.areaMask);
			// The helper starts InitialDistance ahead of the actor; the second argument is half
			// the range left after the radius, for example Range 10 and Radius 2 give 4.
			this.m_throwHelper.MoveTo(position + actorTransform.forward * abilityThrown.InitialDistance, (abilityThrown.Range - abilityThrown.Radius) * 0.5f);
			this.m_throwCameraTarget = (PoolManager.Instance[this.m_controller.Combat.TemporaryCameraTargetPrefab].Get(position, Quaternion.identity) as TemporaryCameraTarget);
			// The camera target stays inactive until the throw is released in Process; Complete
			// relies on this state to tell whether it was ever used.
			this.m_throwCameraTarget.gameObject.SetActive(false);
			this.m_singleTargetMode = (abilityThrown.Mode == AbilityThrown.TargetMode.Single || abilityThrown.Mode == AbilityThrown.TargetMode.SingleProjectile);
			if (this.m_singleTargetMode)
			{
				// Single-target throws turn off the player's CameraTarget while aiming; release in
				// Process or Complete turns it back on.
				PlayerController.Instance.GetComponentInChildren<CameraTarget>().enabled = false;
			}
			else
			{
				// Area throws can be released at once, so the hint goes on the helper's indicator
				// node; single-target throws wait for the helper to report a target.
				this.m_canThrow = true;
				this.DoUIHint(this.m_hintType, this.m_throwHelper.GetComponent<Model>(), "indicator");
			}
		}
		this.Actor.transform.rotation = Quaternion.LookRotation(new Vector3(aimDirection.x, 0f, aimDirection.z).normalized);
		// Setting the destination to the current position and stopping the agent keeps navigation
		// from moving the actor while root motion drives it.
		this.NavMeshAgent.SetDestination(this.Actor.transform.position);
		this.NavMeshAgent.isStopped = true;
		AnimatorProxy animator = this.Animator;
		animator.SetFloat(UnityEngine.Animator.StringToHash("AttackSpeed"), this.m_controller.CalculateAttackSpeed());
		animator.SetFloat(UnityEngine.Animator.StringToHash("Out"), 0f);
		animator.SetFloat(UnityEngine.Animator.StringToHash("OutWalkRun"), 0f);
		animator.Trigger(ability.Animation);
		// Exiting the primary animation hands control to locomotion; exiting the out animation
		// ends the action.
		animator.SetStateExitedDelegate(ability.PrimaryAnimation, new AnimatorProxy.AnimationExitedDelegate(this.OnAnimationExit));
		animator.SetStateExitedDelegate(ability.OutAnimation, new AnimatorProxy.AnimationExitedDelegate(this.OnOutAnimationExit));
		// Reset so RemoveAnimMoveCallback unsubscribes again after the subscription made just
		// below.
		this.m_animatorMoveCallRemoved = false;
		AnimatorMove animatorMove = animator.Animator.GetComponent<AnimatorMove>();
		animatorMove.OnMove += this.OnDeltaMove;
		AnimatorEvents animatorEvents = AnimatorEvents.Get(animator);
		animatorEvents.OnAnimationEvent += this.OnAnimationEvent;
		// Both counters are decremented in Complete, so every Begin that returns true must be
		// matched by one Complete.
		this.m_controller.IgnoreHits++;
		this.m_destroyable.Invulnerable++;
		ability.Begin(this.m_target);
		this.m_result = false;
		this.m_controller.Combat.ResetLastAttack();
		return true;
	}

	/// <summary>
	/// Does nothing when the model is null; the hint is given float.MaxValue as its duration and is
	/// removed only through StopHint.
	/// </summary>
	private void DoUIHint(InputHintsUI.HintType a_hintType, Model a_model, string a_attachNode)
	{
		if (a_model == null)
		{
			return;
		}
		Transform attachNode = a_model.FindAttachNode(a_attachNode);
		InputHintsUI.Hint(a_hintType, attachNode, attachNode, float.MaxValue);
	}

	public override bool Process()
	{
		if (!base.Process())
		{
			return false;
		}
		// Facing is set straight to the locked target each frame, with no rate limit.
		if (this.m_target != null)
		{
			Vector3 toTarget = this.m_target.AimTransform.position - this.Targetable.AimTransform.position;
			this.Actor.transform.rotation = Quaternion.LookRotation(new Vector3(toTarget.x, 0f, toTarget.z).normalized);
		}
		// Set only once a throw is released; the actor then turns toward it at ROTATION_RATE, so
		// at 60 frames per second it turns at most 50 degrees per frame.
		if (this.m_targetPosition != null)
		{
			Transform actorTransform = this.ActorTransform;
			Vector3 toTargetPosition = this.m_targetPosition.Value - this.Targetable.AimTransform.position;
			Vector3 direction = new Vector3(toTargetPosition.x, 0f, toTargetPosition.z).normalized;
			// A normalized vector is either unit length or zero, so this catches a target straight
			// above or below the aim point and keeps the current facing.
			if (direction.sqrMagnitude < 0.1f)
			{
				direction = this.ActorTransform.forward;
			}
			if (direction.sqrMagnitude > 0f)
			{
				Quaternion rotation = Quaternion.LookRotation(direction);
				float maxDegrees = ROTATION_RATE * Time.deltaTime;
				if (maxDegrees != 0f)
				{
					actorTransform.rotation = Quaternion.RotateTowards(actorTransform.rotation, rotation, maxDegrees);
				}
			}
		}
		if (this.m_throwHelper != null)
		{
			if (this.m_singleTargetMode)
			{
				// The hint follows the helper's target: shown on the target's parry node when one
				// appears or changes, and stopped when it is lost.
				bool couldThrow = this.m_canThrow;
				this.m_canThrow = (this.m_throwHelper.Target != null);
				if (couldThrow != this.m_canThrow)
				{
					if (this.m_canThrow)
					{
						this.m_throwTarget = this.m_throwHelper.Target;
						this.DoUIHint(this.m_hintType, this.m_throwHelper.Target.Controller.Model, "parry");
					}
					else
					{
						InputHintsUI.StopHint(this.m_hintType);
					}
				}
				else if (this.m_canThrow && this.m_throwTarget != this.m_throwHelper.Target)
				{
					this.m_throwTarget = this.m_throwHelper.Target;
					this.DoUIHint(this.m_hintType, this.m_throwHelper.Target.Controller.Model, "parry");
				}
			}
			bool release = false;
			// A helper that stops processing releases the throw, unless a single-target throw has
			// no target, in which case aiming goes on.
			if (!this.m_throwHelper.Process())
			{
				if (this.m_singleTargetMode && this.m_throwHelper.Target == null)
				{
					this.m_throwTarget = null;
				}
				else
				{
					release = true;
				}
			}
			InputButton abilityButton = this.AbilityButton;
			// A press within the last 0.15 seconds releases the throw; clearing it stops the same
			// press from being read again on the next frame.
			if (InputManager.Instance.GetTimeSinceButtonPressed(abilityButton) < 0.15f)
			{
				InputManager.Instance.ClearButtonPressed(abilityButton);
				if (!this.m_singleTargetMode || this.m_throwHelper.Target != null)
				{
					release = true;
				}
			}
			if (release)
			{
				AbilityThrown abilityThrown = this.Ability as AbilityThrown;
				// Clearing m_throwHelper after Done means this whole block runs at most once per
				// activation, and m_targetPosition now starts the turn toward the landing point.
				this.Animator.Trigger(abilityThrown.ThrowAnimation);
				this.m_targetPosition = this.m_throwHelper.transform.position;
				this.m_throwTarget = this.m_throwHelper.Target;
				this.m_throwHelper.Done();
				this.m_throwHelper = null;
				InputHintsUI.StopHint(this.m_hintType);
				this.m_throwCameraTarget.transform.position = this.m_targetPosition.Value;
				this.m_throwCameraTarget.gameObject.SetActive(true);
				this.m_throwCameraTarget.Init(2f);
				if (this.m_singleTargetMode)
				{
					PlayerController.Instance.GetComponentInChildren<CameraTarget>().enabled = true;
				}
			}
		}
		// Covers a move input that arrives after the locomotion event fired with no input, so
		// locomotion still starts with its trigger.
		if (this.m_transToLocoDone && !this.m_locomotionActive && InputManager.Instance.GetAxis(InputAxis.Move).sqrMagnitude > 0f)
		{
			this.DoLocomotion(true);
		}
		return true;
	}

	public override void Complete()
	{
		// A camera target that was never activated (throw not released) is destroyed here; one
		// that was activated is left alone.
		if (this.m_throwCameraTarget != null && this.m_throwCameraTarget.gameObject != null && !this.m_throwCameraTarget.gameObject.activeSelf)
		{
			ObjectUtils.Destroy(this.m_throwCameraTarget.gameObject);
		}
		if (this.m_singleTargetMode)
		{
			PlayerController.Instance.GetComponentInChildren<CameraTarget>().enabled = true;
		}
		// A helper still present means the action ended before the throw was released; the
		// cooldown is then set to 10 for artifacts and 1 for weapons.
		if (this.m_throwHelper != null)
		{
			this.m_throwHelper.Done();
			this.m_throwHelper = null;
			InputHintsUI.StopHint(this.m_hintType);
			this.Ability.CooldownTime = ((this.m_abilitySource != AbilitySource.Artifact) ? 1f : 10f);
		}
		this.m_controller.IgnoreHits--;
		this.m_destroyable.Invulnerable--;
		Ability ability = this.Ability;
		ability.Complete(this.m_target);
		this.m_canTransition = false;
		this.m_transToLocoDone = false;
		this.m_locomotionActive = false;
		this.m_hasReachedPointOfNoReturn = false;
		AnimatorProxy animator = this.Animator;
		animator.SetStateExitedDelegate(ability.PrimaryAnimation, null);
		animator.SetStateExitedDelegate(ability.OutAnimation, null);
		animator.ResetTrigger(ability.Animation);
		this.RemoveAnimMoveCallback();
		AnimatorEvents animatorEvents = AnimatorEvents.Get(animator);
		animatorEvents.OnAnimationEvent -= this.OnAnimationEvent;
		TimeDilation timeDilation = ability.GetComponent<TimeDilation>();
		if (timeDilation != null)
		{
			timeDilation.Cancel();
		}
		if (this.m_abilityCharge)
		{
			this.OnAbilityChargeStop();
		}
		this.SetArtifactHandVisible(false);
		// Coroutines are stopped before base.Complete so none outlive this activation.
		base.StopAllCoroutines();
		base.Complete();
	}

	private void OnAnimationExit(AnimatorStateInfo? a_stateInfo)
	{
		// The primary state has already exited, so locomotion starts without the ExitToLocomotion
		// trigger.
		this.RemoveAnimMoveCallback();
		this.m_canTransition = false;
		this.OnLocomotion(false);
	}

	private void OnOutAnimationExit(AnimatorStateInfo? a_stateInfo)
	{
		this.Complete();
	}

	private void OnAnimationEvent(AnimatorEvents a_animatorEvents, AnimationEvent a_animationEvent)
	{
		// The ability filters events first, so events meant for other animations or equipment are
		// ignored.
		if (!this.Ability.CheckAnimationEvent(a_animatorEvents, a_animationEvent))
		{
			return;
		}
		switch (a_animationEvent.stringParameter)
		{
		case "hit":
			this.OnHit();
			break;
		case "transition":
			this.OnTransition();
			break;
		case "locomotion":
			this.OnLocomotion(true);
			break;
		case "ponr":
			this.OnPointOfNoReturn();
			break;
		case "time_dilation":
			this.OnTimeDilation();
			break;
		case "ac_start":
			this.OnAbilityChargeStart();
			break;
		case "ac_stop":
			this.OnAbilityChargeStop();
			break;
		case "hand_on":
			this.SetArtifactHandVisible(true);
			break;
		case "hand_hide":
			this.SetArtifactHandHide();
			break;
		case "hand_off":
			this.SetArtifactHandVisible(false);
			break;
		}
	}

	/// <summary>
	/// Picks where the effect lands: the locked target, else a point Range ahead of a ranged
	/// ability, else the thrown landing point, else the actor itself.
	/// </summary>
	private void OnHit()
	{
		Ability ability = this.Ability;
		if (this.m_target != null)
		{
			CombatEffect.Apply(ability, new CombatTarget(this.m_target), this.ActorTransform);
		}
		else if (ability is AbilityRanged)
		{
			AbilityRanged abilityRanged = ability as AbilityRanged;
			Vector3 hitPosition = this.Targetable.AimTransform.position + this.ActorTransform.forward * abilityRanged.Range;
			CombatEffect.Apply(ability, new CombatTarget(hitPosition), this.ActorTransform);
		}
		else if (ability is AbilityThrown)
		{
			AbilityThrown abilityThrown = ability as AbilityThrown;
			// m_targetPosition is set only on release, so this branch expects the hit event to
			// come after the throw.
			Vector3 hitPosition = this.m_targetPosition.Value;
			if (abilityThrown.Mode == AbilityThrown.TargetMode.SingleProjectile)
			{
				// SingleProjectile hits are moved to the actor's aim height so the projectile
				// travels level.
				hitPosition.y = this.Targetable.AimTransform.position.y;
			}
			CombatEffect.Apply(ability, new CombatTarget(this.m_throwTarget, hitPosition), this.ActorTransform);
		}
		else
		{
			CombatEffect.Apply(ability, new CombatTarget(this.Targetable), this.ActorTransform);
		}
		ability.Hit(this.m_target);
	}

	private void OnTransition()
	{
		this.m_canTransition = true;
	}

	private void OnLocomotion(bool a_triggerLocomotionState)
	{
		// Runs once per activation; later calls from the event or the primary exit are ignored.
		if (this.m_transToLocoDone)
		{
			return;
		}
		this.m_transToLocoDone = true;
		// With no move input the action keeps playing; Process starts locomotion later if input
		// arrives.
		if (InputManager.Instance.GetAxis(InputAxis.Move).sqrMagnitude > 0f)
		{
			this.DoLocomotion(a_triggerLocomotionState);
		}
	}

	private void DoLocomotion(bool a_triggerLocomotionState)
	{
		this.m_locomotionActive = true;
		// Dropping the Animation category leaves the action running while marking the animation as
		// no longer held by it.
		base.CurrentCategories &= ~Category.Animation;
		// Out at 1 selects the locomotion exit; Begin resets it to 0.
		this.Animator.SetFloat(UnityEngine.Animator.StringToHash("Out"), 1f);
		this.RemoveAnimMoveCallback();
		if (a_triggerLocomotionState)
		{
			this.Animator.Trigger("ExitToLocomotion");
		}
	}

	private void OnPointOfNoReturn()
	{
		this.m_hasReachedPointOfNoReturn = true;
	}

	private void OnTimeDilation()
	{
		TimeDilation timeDilation = this.Ability.GetComponent<TimeDilation>();
		if (timeDilation != null)
		{
			timeDilation.Process();
		}
	}

	private void OnAbilityChargeStart()
	{
		this.m_abilityCharge = true;
		this.TriggerAbilityEffect(this.Ability.ChargeStart);
	}

	private void OnAbilityChargeStop()
	{
		this.m_abilityCharge = false;
		this.TriggerAbilityEffect(this.Ability.ChargeStop);
	}

	private void TriggerAbilityEffect(string a_effect)
	{
		if (string.IsNullOrEmpty(a_effect))
		{
			return;
		}
		this.AbilityEquipment.EffectSet.Trigger(a_effect, this.Model, null, EffectController.EffectChannel.None);
	}

	/// <summary>
	/// The hand node and the belt node on the equipment model are always set to opposite states;
	/// repeated calls with the same value do nothing.
	/// </summary>
	private void SetArtifactHandVisible(bool a_visible)
	{
		if (this.m_artifactHandVisible == a_visible)
		{
			return;
		}
		this.m_artifactHandVisible = a_visible;
		Transform handNode = this.m_controller.Model.FindAttachNode("artefact_hand");
		if (handNode != null)
		{
			handNode.gameObject.SetActive(this.m_artifactHandVisible);
		}
		Transform beltNode = this.AbilityEquipment.Model.FindAttachNode("artefact_belt");
		beltNode.gameObject.SetActive(!this.m_artifactHandVisible);
	}

	/// <summary>
	/// Hides the hand without touching m_artifactHandVisible, so a later hand_off or Complete still
	/// runs the full toggle and shows the belt node again.
	/// </summary>
	private void SetArtifactHandHide()
	{
		Transform handNode = this.m_controller.Model.FindAttachNode("artefact_hand");
		if (handNode != null)
		{
			handNode.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Guarded by the flag so that the primary exit, locomotion and Complete can all call it while
	/// unsubscribing only once.
	/// </summary>
	private void RemoveAnimMoveCallback()
	{
		if (!this.m_animatorMoveCallRemoved)
		{
			this.m_animatorMoveCallRemoved = true;
			AnimatorMove animatorMove = this.Animator.Animator.GetComponent<AnimatorMove>();
			animatorMove.OnMove -= this.OnDeltaMove;
		}
	}

	/// <summary>
	/// Root motion moves the actor's position only; the rotation delta is ignored, since Process
	/// and Begin set facing.
	/// </summary>
	private void OnDeltaMove(Vector3 a_deltaPosition, Quaternion a_deltaRotation)
	{
		this.ActorTransform.position += a_deltaPosition;
	}

	[SerializeField]
	private AbilitySource m_abilitySource;

	/// <summary>
	/// Set only for ranged abilities that found a target in Begin.
	/// </summary>
	private Targetable m_target;

	/// <summary>
	/// Target chosen by the throw helper in single-target modes; passed to the hit along with the
	/// landing point.
	/// </summary>
	private Targetable m_throwTarget;

	/// <summary>
	/// Null until the throw is released; from then on it holds the landing point used for facing
	/// and the hit.
	/// </summary>
	private Vector3? m_targetPosition;

	private bool m_canTransition;

	/// <summary>
	/// Set the first time locomotion is allowed in an activation; cleared in Complete.
	/// </summary>
	private bool m_transToLocoDone;

	private bool m_locomotionActive;

	private bool m_result;

	private bool m_hasReachedPointOfNoReturn;

	private PlayerController m_controller;

	private Destroyable m_destroyable;

	private PlayerCombatThrowHelper m_throwHelper;

	private TemporaryCameraTarget m_throwCameraTarget;

	/// <summary>
	/// True once the root-motion handler is unsubscribed; reset to false in Begin after
	/// subscribing.
	/// </summary>
	private bool m_animatorMoveCallRemoved;

	private bool m_abilityCharge;

	private bool m_artifactHandVisible;

	private bool m_canThrow;

	private bool m_singleTargetMode;

	/// <summary>
	/// Degrees per second, scaled by Time.deltaTime in Process.
	/// </summary>
	private const float ROTATION_RATE = 3000f;

	private InputHintsUI.HintType m_hintType;

	private bool m_isThrow;
}
