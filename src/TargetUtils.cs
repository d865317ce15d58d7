/*
 * Chooses targets from a Targetable's enemy teams. FindTarget and FindProneTarget keep the
 * lowest-scoring candidate inside a range and cone, scoring the angle fraction with weight 1.5
 * plus the squared-distance fraction with weight 1, then adding state offsets; FindTargetToFace
 * takes the nearest attackable enemy in line of sight, GetClosestAliveTarget the nearest living
 * one in a radius, and GetTargetable resolves a collider.
 */
using UnityEngine;
using InControl;

public static class TargetUtils
{
	/// <summary>
	/// a_prone picks the group searched: true looks only at enemies with a Prone controller that
	/// currently count as prone, false at every other enemy. CanAttack and IgnoreTargeting are
	/// checked before any scoring.
	/// </summary>
	public static Targetable FindTarget(Targetable a_targetable, Vector3 a_direction, float a_range, float a_angle, bool a_prone, ActionMelee.Mode a_attackMode = ActionMelee.Mode.Attack)
	{
		Targetable currentTarget = null;
		float currentTargetScore = float.MaxValue;
		bool isStunMode = a_attackMode == ActionMelee.Mode.Stun;
		bool isAttack = a_attackMode == ActionMelee.Mode.Attack;

		Vector3 position = a_targetable.AimTransform.position;
		BetterList<Targetable> enemies = a_targetable.EnumerateWithinRadiusLOS(a_range, a_targetable.GetEnemyTeams());
		int size = enemies.size;
		for (int i = 0; i < size; ++i)
		{
			var enemy = enemies[i];
			if (!a_targetable.CanAttack(enemy))
			{
				continue;
			}

			if (enemy.IgnoreTargeting)
			{
				continue;
			}

			float targetScore = 0f;
			bool isMinion = false;

			Controller controller = enemy.Controller;
			if (!ReferenceEquals(controller, null) &&
				controller.Prone != null)
			{
				bool isProne = false;

				var enemyActor = enemy.GetComponent<Actor>();
				if (!ReferenceEquals(enemyActor, null))
				{
					var actionHit = enemyActor.GetRunningAction<ActionHit>();
					var actionProne = enemyActor.GetRunningAction<IActionProne>();

					// An enemy counts as prone when its running ActionHit is a knockdown or a
					// running IActionProne reports IsProne false; a running IActionTargetScore
					// adds its offset for the attack mode.
					isProne = (!ReferenceEquals(actionHit, null) && actionHit.IsKnockdown) ||
							(!ReferenceEquals(actionProne, null) && !actionProne.IsProne);

					var actionOffset = enemyActor.GetRunningAction<IActionTargetScore>();
					if (!ReferenceEquals(actionOffset, null))
					{
						targetScore += actionOffset.GetTargetScoreOffset(a_attackMode);
					}
				}

				if (a_prone != isProne)
				{
					continue;
				}
			}
			else
			{
				if (a_prone)
				{
					continue;
				}

				// Only enemies without a Prone controller reach here; a stunned controller marks
				// them isMinion, which earns the bonus in attack mode.
				if (!ReferenceEquals(controller, null) &&
					controller.IsStunned(0f))
				{
					isMinion = true;
				}
			}

			float angle = Targetable.Angle(enemy, position, a_direction);
			if (angle > a_angle)
			{
				continue;
			}

			float distanceSq = Targetable.DistanceSq(enemy, position);

			// Example: 15 degrees off a 30 degree cone gives 0.75, and a squared distance of 4 in
			// a range of 4 gives 4/16 = 0.25, so the score is 1.0; adding StunnedTargetScore of -2
			// makes it -1.0 and favours that enemy.
			float score = (angle / a_angle) * 1.5f + (distanceSq / (a_range * a_range)) * 1f;

			bool isParrying = !ReferenceEquals(controller, null) && (controller.Armor.Count > 0 || controller.Blocking);
			// Armor or blocking earns the bonus only in stun mode; otherwise such an enemy falls
			// through to the isMinion check, which pays only in attack mode.
			if (isParrying && isStunMode != false)
			{
				score += StunnedTargetScore;
			}
			else if (isMinion)
			{
				if (isAttack)
				{
					score += StunnedTargetScore;
				}
			}

			// With a_prone set, every enemy lacking a Prone controller was skipped above, so
			// controller is present here.
			if (a_prone)
			{
				score += controller.ProneTargetScoreOffset;
			}

			if (ReferenceEquals(currentTarget, null) ||
				score < currentTargetScore)
			{
				currentTarget = enemy;
				currentTargetScore = score;
			}
		}
		return currentTarget;
	}

	/// <summary>
	/// Scans every enemy rather than a radius query, keeping those within a_meleeRange and
	/// a_meleeAngle that count as prone, with ProneTargetScoreOffset added.
	/// </summary>
	public static Targetable FindProneTarget(Targetable a_targetable, Vector3 a_direction, float a_meleeRange, float a_meleeAngle)
	{
		Targetable currentTarget = null;
		float currentScore = float.MaxValue;
		float meleeRangeSq = a_meleeRange * a_meleeRange;

		Vector3 position = a_targetable.AimTransform.position;
		BetterList<Targetable> enemies = a_targetable.EnumerateAll(a_targetable.GetEnemyTeams());
		int size = enemies.size;
		for (int i = 0; i < size; ++i)
		{
			var enemy = enemies[i];
			float distanceSq = Targetable.DistanceSq(enemy, position);
			if (distanceSq > meleeRangeSq)
			{
				continue;
			}

			float angle = Targetable.Angle(enemy, position, a_direction);
			if (angle > a_meleeAngle)
			{
				continue;
			}

			float score = (angle / a_meleeAngle) * 1.5f + (distanceSq / meleeRangeSq) * 1f;

			bool isProne = false;

			Controller controller = enemy.Controller;
			if (!ReferenceEquals(controller, null) &&
				controller.Prone != null)
			{
				var enemyActor = enemy.GetComponent<Actor>();
				if (!ReferenceEquals(enemyActor, null))
				{
					var actionHit = enemyActor.GetRunningAction<ActionHit>();
					var actionProne = enemyActor.GetRunningAction<IActionProne>();

					isProne = (!ReferenceEquals(actionHit, null) && actionHit.IsKnockdown) ||
							(!ReferenceEquals(actionProne, null) && !actionProne.IsProne);
				}
			}

			if (!isProne)
			{
				continue;
			}

			score += controller.ProneTargetScoreOffset;

			// CanAttack, IgnoreTargeting and LOS run only for a candidate that would beat the
			// current best, so most enemies skip them.
			if (ReferenceEquals(currentTarget, null) ||
				score < currentScore)
			{
				if (!a_targetable.CanAttack(enemy))
				{
					continue;
				}

				if (enemy.IgnoreTargeting)
				{
					continue;
				}

				if (!a_targetable.LOS(enemy))
				{
					continue;
				}

				currentTarget = enemy;
				currentScore = score;
			}
		}

		return currentTarget;
	}

	/// <summary>
	/// The score is plain squared distance with no range limit; a_distanceSq is written only when a
	/// target is chosen, so it keeps the caller's value when null is returned.
	/// </summary>
	public static Targetable FindTargetToFace(Targetable a_targetable, ref float a_distanceSq)
	{
		Targetable currentTarget = null;
		float currentScore = float.MaxValue;

		Vector3 position = a_targetable.AimTransform.position;
		BetterList<Targetable> enemies = a_targetable.EnumerateAll(a_targetable.GetEnemyTeams());
		int size = enemies.size;
		for (int i = 0; i < size; ++i)
		{
			var enemy = enemies[i];
			float distanceSq = Targetable.DistanceSq(enemy, position);
			float score = distanceSq;
			if (ReferenceEquals(currentTarget, null) ||
				score < currentScore)
			{
				if (!a_targetable.CanAttack(enemy))
				{
					continue;
				}

				if (enemy.IgnoreTargeting)
				{
					continue;
				}

				if (!a_targetable.LOS(enemy))
				{
					continue;
				}

				currentTarget = enemy;
				currentScore = score;
				a_distanceSq = distanceSq;
			}
		}

		return currentTarget;
	}

	public static Targetable GetTargetable(Collider a_collider)
	{
		Targetable targetable = a_collider.GetComponent<Targetable>();
		if (targetable != null)
		{
			return targetable;
		}

		TargetableShape targetableShape = a_collider.GetComponent<TargetableShape>();
		if (targetableShape != null)
		{
			targetable = targetableShape.targetable;
			if (targetable != null)
			{
				return targetable;
			}
		}

		return null;
	}

	/// <summary>
	/// The radius squared starts as the bar and each accepted enemy lowers it to its own distance,
	/// leaving the nearest living match; radius 10 gives a bar of 100, and an equal distance lets
	/// the later enemy win. Distances come from this class's DistanceSq.
	/// </summary>
	public static Targetable GetClosestAliveTarget(Vector3 a_position, float a_radius, TeamType a_teamMask, bool a_ignoreProne)
	{
		Targetable currentTarget = null;
		float currentTargetDistanceSq = a_radius * a_radius;

		var targets = CombatManager.Instance.Targets;
		int size = targets.Count;
		for (int i = 0; i < size; ++i)
		{
			var enemy = targets[i];
			if ((enemy.Team & a_teamMask) == 0 ||
				enemy.Destroyable.IsDead)
			{
				continue;
			}

			float distanceSq = DistanceSq(enemy, a_position);
			if (distanceSq > currentTargetDistanceSq)
			{
				continue;
			}

			if (a_ignoreProne)
			{
				var controller = enemy.Controller;
				if (!ReferenceEquals(controller, null) &&
					controller.Prone != null)
				{
					var enemyActor = enemy.GetComponent<Actor>();
					if (!ReferenceEquals(enemyActor, null))
					{
						var actionHit = enemyActor.GetRunningAction<ActionHit>();
						var actionProne = enemyActor.GetRunningAction<IActionProne>();

						var isProne = (!ReferenceEquals(actionHit, null) && actionHit.IsKnockdown) ||
									(!ReferenceEquals(actionProne, null) && !actionProne.IsProne);
						if (isProne)
						{
							continue;
						}
					}
				}
			}

			currentTargetDistanceSq = distanceSq;
			currentTarget = enemy;
		}
		return currentTarget;
	}

	/// <summary>
	/// Returns the distance between an enemy and a vector, excluding that enemies radius
	/// </summary>
	/// <param name="a_other"></param>
	/// <param name="a_position"></param>
	/// <returns></returns>
	public static float DistanceSq(Targetable a_other, Vector3 a_position)
	{
		Vector3 otherWorldPosition = a_other.AimTransform.position;

		float deltaX = a_position.x - otherWorldPosition.x;
		float deltaZ = a_position.z - otherWorldPosition.z;
		float otherRadius = a_other.UseRadiusInCombat ? a_other.Radius : 0f;
		// X and Z only, with the radius squared subtracted rather than the radius: distance 5 and
		// radius 1 give 24, not 16, and a point inside the radius goes negative, such as 0.25 - 1
		// = -0.75.
		return ((deltaX * deltaX) + (deltaZ * deltaZ)) - (otherRadius * otherRadius);
	}

	// constants
	private const float StunnedTargetScore = -2f;
}
