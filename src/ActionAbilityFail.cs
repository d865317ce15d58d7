/*
 * Runs an ability's failure: Begin calls Fail on the weapon or artifact ability chosen by
 * m_abilitySource, and the first Process call completes the action and returns false.
 */
using System;
using UnityEngine;

public class ActionAbilityFail : global::Fentera.Action
{
	private PlayerController Controller
	{
		get
		{
			return base.Actor.GetComponent<PlayerController>();
		}
	}

	private Ability Ability
	{
		get
		{
			// Any source other than Weapon or Artifact throws NotSupportedException.
			switch (this.m_abilitySource)
			{
			case AbilitySource.Weapon:
				return this.Controller.Inventory.Weapon.GetComponent<Ability>();
			case AbilitySource.Artifact:
				return this.Controller.Inventory.Artifact.GetComponent<Ability>();
			default:
				throw new NotSupportedException();
			}
		}
	}

	public override bool Begin()
	{
		if (!base.Begin())
		{
			return false;
		}
		this.Ability.Fail();
		return true;
	}

	public override bool Process()
	{
		if (!base.Process())
		{
			return false;
		}
		this.Complete();
		return false;
	}

	[SerializeField]
	private AbilitySource m_abilitySource;
}
