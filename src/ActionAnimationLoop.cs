/*
 * Holds an animator boolean true for exactly as long as the action runs: set in Begin, cleared in
 * Complete, using the controller and animator cached in Start.
 */
using System;
using UnityEngine;

public class ActionAnimationLoop : global::Fentera.Action
{
	protected override void Start()
	{
		base.Start();
		this.m_controller = base.Actor.GetComponent<Controller>();
		this.m_animator = this.m_controller.Animator;
	}

	public override bool Begin()
	{
		if (!base.Begin())
		{
			return false;
		}
		this.m_animator.SetBool(this.m_animatorBoolean, true);
		return true;
	}

	public override void Complete()
	{
		this.m_animator.SetBool(this.m_animatorBoolean, false);
		base.Complete();
	}

	[SerializeField]
	private string m_animatorBoolean;

	private Controller m_controller;

	private AnimatorProxy m_animator;
}
