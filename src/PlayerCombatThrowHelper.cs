using UnityEngine;

/// <summary>
/// The marker that the player moves with the stick to aim a throw, within the throw's reach; for a
/// throw at one creature it picks the creature nearest the marker. Aiming ends by itself once its
/// aim time is over.
/// </summary>
public class PlayerCombatThrowHelper : MonoBehaviour
{
    [SerializeField]
    private float m_speed = 10f;
    [SerializeField]
    private float m_aimTime = 3f;

    private AbilityThrown.TargetMode m_mode;
    private float m_range;
    private float m_radius;
    private Vector3 m_origin;
    private float m_endTime;
    private Targetable m_target;

    public Targetable Target
    {
        get { return m_target; }
    }

    /// <summary>
    /// Starts aiming from where the marker stands.
    /// </summary>
    public void Init(AbilityThrown.TargetMode a_mode, float a_range, float a_radius, int a_areaMask)
    {
        m_mode = a_mode;
        m_range = a_range;
        m_radius = a_radius;
        m_origin = transform.position;
        m_endTime = Time.time + m_aimTime;
        m_target = null;
    }

    /// <summary>
    /// Puts the marker at a_position, drawn back to within a_maxDistance of where aiming started.
    /// </summary>
    public void MoveTo(Vector3 a_position, float a_maxDistance)
    {
        Vector3 offset = a_position - m_origin;
        transform.position = offset.magnitude > a_maxDistance ? m_origin + offset.normalized * a_maxDistance : a_position;
    }

    /// <summary>
    /// Moves the marker with the stick, so that the whole area stays in range, and picks its target;
    /// false once the aim time is over.
    /// </summary>
    public bool Process()
    {
        Vector2 axis = Fentera.InputManager.Instance.GetRelativeAxis(InputAxis.Move);
        MoveTo(transform.position + new Vector3(axis.x, 0f, axis.y) * (m_speed * Time.deltaTime), m_range - m_radius);
        if (m_mode != AbilityThrown.TargetMode.Area)
        {
            m_target = TargetUtils.GetClosestAliveTarget(transform.position, m_radius, PlayerController.Instance.GetComponent<Targetable>().GetEnemyTeams(), false);
        }
        return Time.time < m_endTime;
    }

    /// <summary>
    /// Aiming is over: the marker goes.
    /// </summary>
    public void Done()
    {
        ObjectUtils.Destroy(gameObject);
    }
}
