using System;
using UnityEngine;

/// <summary>
/// Enemy counter-move after repeated hits: turns to face the attacker, then picks one option by
/// weighted random choice.
/// </summary>
public class ActionAntiBully : global::Fentera.Action
{
	private AIController Controller
	{
		get
		{
			return base.Actor.GetComponent<AIController>();
		}
	}

	private AnimatorProxy Animator
	{
		get
		{
			return this.Controller.Animator;
		}
	}

	public override bool Begin()
	{
		if (!base.Begin())
		{
			return false;
		}
		// This action depends on a running ActionHitByCount with a recorded last hit.
		ActionHitByCount runningAction = this.Actor.GetRunningAction<ActionHitByCount>();
		AnimatorProxy animator = this.Animator;
		animator.Trigger(this.m_animation);
		animator.SetStateExitedDelegate(this.m_animation, new AnimatorProxy.AnimationExitedDelegate(this.OnAnimationExit));
		AnimatorMove component = animator.Animator.GetComponent<AnimatorMove>();
		if (component != null)
		{
			component.OnMove = (AnimatorMove.MoveDelegate)Delegate.Combine(component.OnMove, new AnimatorMove.MoveDelegate(this.OnDeltaMove));
		}
		this.Controller.IgnoreHits++;
		Hit value = runningAction.LastHitBy.Value;
		Vector3 vector = value.Direction;
		vector.y = 0f;
		vector.Normalize();
		// Faces the opposite way from the hit direction, toward where the hit came from.
		this.ActorTransform.rotation = Quaternion.LookRotation(-vector);
		Handedness weaponHandedness = Player.Instance.PlayerController.WeaponHandedness;
		bool a_lastHitByPlayer = value.Source != null && value.Source.Controller is PlayerController;
		bool canBlock = this.Controller.CanBlock;
		// First loop totals the weights of the eligible options; the second walks the same options
		// until the running total reaches the rolled value.
		float num = 0f;
		ActionAntiBully.Option[] options = this.m_options;
		for (int i = 0; i < options.Length; i++)
		{
			ActionAntiBully.Option option = options[i];
			if (this.CheckOption(option, weaponHandedness, a_lastHitByPlayer, canBlock))
			{
				num += option.Weight;
			}
		}
		// For example, eligible weights 1 and 3 give a total of 4; a roll of 2.5 picks the second
		// option.
		float num2 = UnityEngine.Random.Range(0f, num);
		float num3 = 0f;
		this.m_option = null;
		options = this.m_options;
		for (int i = 0; i < options.Length; i++)
		{
			ActionAntiBully.Option option2 = options[i];
			if (this.CheckOption(option2, weaponHandedness, a_lastHitByPlayer, canBlock))
			{
				num3 += option2.Weight;
				if (num3 >= num2)
				{
					this.m_option = option2;
					break;
				}
			}
		}
		// Immediate options post their stimulus now; every option posts again when the animation
		// exits. With no eligible option nothing is posted.
		if (this.m_option != null && this.m_option.Immediate)
		{
			this.Actor.PostStimulus(new StimulusAntiBully(this.m_option.Action));
		}
		return true;
	}

	public override void Complete()
	{
		AnimatorProxy animator = this.Animator;
		animator.SetStateExitedDelegate(this.m_animation, null);
		animator.ResetTrigger(this.m_animation);
		if (animator != null && animator.Animator != null)
		{
			AnimatorMove component = animator.Animator.GetComponent<AnimatorMove>();
			if (component != null)
			{
				component.OnMove = (AnimatorMove.MoveDelegate)Delegate.Remove(component.OnMove, new AnimatorMove.MoveDelegate(this.OnDeltaMove));
			}
		}
		this.Controller.IgnoreHits--;
		base.Complete();
	}

	private void OnAnimationExit(AnimatorStateInfo? a_stateInfo)
	{
		if (this.m_option != null)
		{
			this.Actor.PostStimulus(new StimulusAntiBully(this.m_option.Action));
		}
		this.Complete();
	}

	private void OnDeltaMove(Vector3 a_deltaPosition, Quaternion a_deltaRotation)
	{
		Transform actorTransform = this.ActorTransform;
		actorTransform.SetPositionAndRotation(actorTransform.position + a_deltaPosition, actorTransform.rotation * a_deltaRotation);
	}

	private bool CheckOption(ActionAntiBully.Option a_option, Handedness a_handedness, bool a_lastHitByPlayer, bool a_canBlock)
	{
		// An option can be eligible only if the player-only rule, shared handedness flags (None
		// matches any) and the ability to block for block actions all allow it.
		return (!a_option.PlayerOnly || a_lastHitByPlayer) && ((a_option.Handedness == Handedness.None) || (a_option.Handedness & a_handedness) != Handedness.None) && (!(a_option.Action is ActionBlock) || a_canBlock);
	}

	[SerializeField]
	private ActionAntiBully.Option[] m_options;

	[SerializeField]
	private string m_animation = "HitAntiBully";

	private ActionAntiBully.Option m_option;

	[Serializable]
	public class Option
	{
		[EnumFlag]
		public Handedness Handedness;

		public global::Fentera.Action Action;

		public float Weight;

		public bool PlayerOnly;

		public bool Immediate;
	}
}
