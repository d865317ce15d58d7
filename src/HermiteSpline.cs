using UnityEngine;

/// <summary>
/// A smooth path through its nodes, built for a duration: Evaluate gives the point at a time from 0
/// to that duration, each stretch between two nodes taking an equal share, with the tangent at each
/// node along the line between its neighbours.
/// </summary>
public class HermiteSpline : MonoBehaviour
{
    [SerializeField]
    private Transform[] m_nodes = new Transform[0];

    private Vector3[] m_points;
    private Vector3[] m_tangents;
    private float m_duration;

    public Transform[] Nodes
    {
        get { return m_nodes; }
    }

    public void Build(float a_duration)
    {
        m_duration = a_duration;
        int count = m_nodes.Length;
        m_points = new Vector3[count];
        m_tangents = new Vector3[count];
        for (int i = 0; i < count; ++i)
        {
            m_points[i] = m_nodes[i].position;
        }
        for (int i = 0; i < count; ++i)
        {
            Vector3 previous = m_points[Mathf.Max(i - 1, 0)];
            Vector3 next = m_points[Mathf.Min(i + 1, count - 1)];
            m_tangents[i] = (next - previous) * 0.5f;
        }
    }

    /// <summary>
    /// The point at a_time, held at the ends outside 0 to the built duration.
    /// </summary>
    public Vector3 Evaluate(float a_time)
    {
        int segments = m_points.Length - 1;
        if (segments < 1)
        {
            return m_points.Length > 0 ? m_points[0] : Vector3.zero;
        }
        float position = Mathf.Clamp01(m_duration > 0f ? a_time / m_duration : 1f) * segments;
        int segment = Mathf.Min((int)position, segments - 1);
        float t = position - segment;
        float t2 = t * t;
        float t3 = t2 * t;
        return m_points[segment] * (2f * t3 - 3f * t2 + 1f) + m_tangents[segment] * (t3 - 2f * t2 + t) + m_points[segment + 1] * (-2f * t3 + 3f * t2) + m_tangents[segment + 1] * (t3 - t2);
    }
}
