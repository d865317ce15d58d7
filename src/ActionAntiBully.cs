/*
 * Plays an AI reaction animation after a run of hits, turning the actor to face where the last hit
 * came from and picking one follow-up action at random. It reads the last hit from a running
 * ActionHitByCount, picks a weighted option from those that pass CheckOption, and posts that
 * option's action as a StimulusAntiBully. Root motion moves and turns the actor, and hits are
 * ignored until Complete.
 */
using System;
using UnityEngine;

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
		// Expects an ActionHitByCount to be running with a LastHitBy value; Begin reads both
		// without checking.
		ActionHitByCount hitByCount = this.Actor.GetRunningAction<ActionHitByCount>();
		AnimatorProxy animator = this.Animator;
		animator.Trigger(this.m_animation);
		animator.SetStateExitedDelegate(this.m_animation, new AnimatorProxy.AnimationExitedDelegate(this.OnAnimationExit));
		AnimatorMove animatorMove = animator.Animator.GetComponent<AnimatorMove>();
		if (animatorMove != null)
		{
			animatorMove.OnMove += this.OnDeltaMove;
		}
		this.Controller.IgnoreHits++;
		Hit lastHit = hitByCount.LastHitBy.Value;
		Vector3 hitDirection = lastHit.Direction;
		hitDirection.y = 0f;
		hitDirection.Normalize();
		// Faces opposite to the flattened hit direction, that is, toward where the hit came from.
		this.ActorTransform.rotation = Quaternion.LookRotation(-hitDirection);
		Handedness weaponHandedness = Player.Instance.PlayerController.WeaponHandedness;
		bool lastHitByPlayer = lastHit.Source != null && lastHit.Source.Controller is PlayerController;
		bool canBlock = this.Controller.CanBlock;
		// Two passes over the same filter: the first sums eligible weights, the second picks by
		// running total. With weights 1 and 3, totalWeight is 4; a roll of 2.5 passes the first
		// (1) and stops at the second (4).
		float totalWeight = 0f;
		ActionAntiBully.Option[] options = this.m_options;
		for (int i = 0; i < options.Length; i++)
		{
			ActionAntiBully.Option option = options[i];
			if (this.CheckOption(option, weaponHandedness, lastHitByPlayer, canBlock))
			{
				totalWeight += option.Weight;
			}
		}
		// With all eligible weights at zero the roll is 0, so the first eligible option is chosen;
		// with none eligible m_option stays null.
		float roll = UnityEngine.Random.Range(0f, totalWeight);
		float runningWeight = 0f;
		this.m_option = null;
		options = this.m_options;
		for (int i = 0; i < options.Length; i++)
		{
			ActionAntiBully.Option option = options[i];
			if (this.CheckOption(option, weaponHandedness, lastHitByPlayer, canBlock))
			{
				runningWeight += option.Weight;
				if (runningWeight >= roll)
				{
					this.m_option = option;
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
		// Root motion is unhooked only when the animator and its component still exist.
		if (animator != null && animator.Animator != null)
		{
			AnimatorMove animatorMove = animator.Animator.GetComponent<AnimatorMove>();
			if (animatorMove != null)
			{
				animatorMove.OnMove -= this.OnDeltaMove;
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

	/// <summary>
	/// PlayerOnly options need a player-sourced hit, a Handedness of None matches any weapon and
	/// any other value must share a flag with it, and block options need CanBlock.
	/// </summary>
	private bool CheckOption(ActionAntiBully.Option a_option, Handedness a_handedness, bool a_lastHitByPlayer, bool a_canBlock)
	{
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
