using System;
using UnityEngine;

/// <summary>
/// A creature that can be aimed at, on a team; it is known to combat while enabled.
/// </summary>
public class Targetable : MonoBehaviour
{
    [SerializeField]
    private TeamType m_team;
    [SerializeField]
    private Transform m_aimTransform;
    [SerializeField]
    private bool m_ignoreTargeting;
    [SerializeField]
    private bool m_useRadiusInCombat;
    [SerializeField]
    private float m_radius;

    public TeamType Team
    {
        get { return m_team; }
    }

    /// <summary>
    /// The point that is aimed at: its body, or the creature itself when it has none set.
    /// </summary>
    public Transform AimTransform
    {
        get { return m_aimTransform != null ? m_aimTransform : transform; }
    }

    /// <summary>
    /// Left out when a target is chosen.
    /// </summary>
    public bool IgnoreTargeting
    {
        get { return m_ignoreTargeting; }
    }

    /// <summary>
    /// Whether distances in combat are taken to its edge, Radius from its aim point.
    /// </summary>
    public bool UseRadiusInCombat
    {
        get { return m_useRadiusInCombat; }
    }

    public float Radius
    {
        get { return m_radius; }
    }

    public Controller Controller
    {
        get { return GetComponent<Controller>(); }
    }

    public Destroyable Destroyable
    {
        get { return GetComponent<Destroyable>(); }
    }

    public AIController AIController
    {
        get { return GetComponent<AIController>(); }
    }

    public AITarget AITarget
    {
        get { return GetComponent<AITarget>(); }
    }

    public TeamType GetEnemyTeams()
    {
        return (TeamType.Player | TeamType.Enemy) & ~m_team;
    }

    /// <summary>
    /// Whether a_other is a living enemy.
    /// </summary>
    public bool CanAttack(Targetable a_other)
    {
        return (a_other.Team & GetEnemyTeams()) != 0 && !a_other.Destroyable.IsDead;
    }

    public bool IsAlly(Targetable a_other)
    {
        return a_other != null && (a_other.Team & m_team) != 0;
    }

    /// <summary>
    /// Whether nothing but creatures stands between the two aim points.
    /// </summary>
    public bool LOS(Targetable a_other)
    {
        Vector3 from = AimTransform.position;
        Vector3 to = a_other.AimTransform.position - from;
        foreach (RaycastHit hit in Physics.RaycastAll(from, to, to.magnitude))
        {
            if (TargetUtils.GetTargetable(hit.collider) == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The creatures of a_teams whose colliders are within a_radius and that it can see.
    /// </summary>
    public BetterList<Targetable> EnumerateWithinRadiusLOS(float a_radius, TeamType a_teams)
    {
        BetterList<Targetable> found = new BetterList<Targetable>();
        foreach (Collider collider in Physics.OverlapSphere(AimTransform.position, a_radius))
        {
            Targetable targetable = TargetUtils.GetTargetable(collider);
            if (targetable != null && (targetable.Team & a_teams) != 0 && !found.Contains(targetable) && LOS(targetable))
            {
                found.Add(targetable);
            }
        }
        return found;
    }

    /// <summary>
    /// Every creature of a_teams in combat.
    /// </summary>
    public BetterList<Targetable> EnumerateAll(TeamType a_teams)
    {
        BetterList<Targetable> found = new BetterList<Targetable>();
        foreach (Targetable targetable in CombatManager.Instance.Targets)
        {
            if ((targetable.Team & a_teams) != 0)
            {
                found.Add(targetable);
            }
        }
        return found;
    }

    /// <summary>
    /// Degrees between a_direction and the way from a_position to a_other, seen from above.
    /// </summary>
    public static float Angle(Targetable a_other, Vector3 a_position, Vector3 a_direction)
    {
        Vector3 to = a_other.AimTransform.position - a_position;
        Vector3 way = new Vector3(to.x, 0f, to.z).normalized;
        Vector3 direction = new Vector3(a_direction.x, 0f, a_direction.z).normalized;
        return (float)(Math.Acos(Mathf.Clamp(Vector3.Dot(way, direction), -1f, 1f)) * 180.0 / Math.PI);
    }

    public static float DistanceSq(Targetable a_other, Vector3 a_position)
    {
        return TargetUtils.DistanceSq(a_other, a_position);
    }

    private void OnEnable()
    {
        CombatManager.Instance.AddTarget(this);
    }

    private void OnDisable()
    {
        if (CombatManager.Instance != null)
        {
            CombatManager.Instance.Targets.Remove(this);
        }
    }
}
