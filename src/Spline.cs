using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A smooth curve through the points added to it (Catmull-Rom). Time runs from 0 at the first point
/// to 1 at the last.
/// </summary>
public class Spline
{
    private readonly List<Vector3> m_points;

    public Spline(int a_capacity)
    {
        m_points = new List<Vector3>(a_capacity);
    }

    public void Add(Vector3 a_point)
    {
        m_points.Add(a_point);
    }

    public void RemoveFirst()
    {
        m_points.RemoveAt(0);
    }

    public void Clear()
    {
        m_points.Clear();
    }

    public Vector3 GetPointAtTime(float a_time)
    {
        int last = m_points.Count - 1;
        float position = Mathf.Clamp01(a_time) * last;
        int index = Mathf.Clamp((int)position, 0, Mathf.Max(last - 1, 0));
        float t = position - index;
        Vector3 p0 = m_points[Mathf.Max(index - 1, 0)];
        Vector3 p1 = m_points[index];
        Vector3 p2 = m_points[Mathf.Min(index + 1, last)];
        Vector3 p3 = m_points[Mathf.Min(index + 2, last)];
        return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (t * t) + (p1 * 3f - p0 - p2 * 3f + p3) * (t * t * t)) * 0.5f;
    }
}
