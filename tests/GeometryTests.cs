/*
 * Geometry tests for four pieces. Torus sections are checked against a knot point computed
 * independently here. The Torus speed pulse is checked as it plays along its curve.
 * WorldCardAttachment should hold a world offset while its parent rescales. Polygon triangulation
 * is checked on a square with a centre point. Vector results are compared with
 * VectorAssert.AssertClose, and scalar results with xUnit's decimal-place precision.
 */
using System;
using UnityEngine;
using Xunit;
using static VectorAssert;

public class GeometryTests
{
    public GeometryTests()
    {
        Host.Reset();
    }

    private static Vector3 KnotPoint(float a_time)
    {
        // The (5, 2) knot at the default scale of 5, as Torus draws it.
        float r = 0.5f * (2f + Mathf.Sin(5f * a_time)) * 5f;
        // r swings between 2.5 and 7.5, and the knot winds twice around y while it oscillates five
        // times.
        return new Vector3(r * Mathf.Cos(2f * a_time), r * Mathf.Cos(5f * a_time), r * Mathf.Sin(2f * a_time));
    }

    [Fact]
    public void TorusSectionsRingTheKnotFacingAlongIt()
    {
        Torus torus = new GameObject("torus").AddComponent<Torus>();
        const float time = 0.7f;
        Vector3 center = KnotPoint(time);
        // A central difference 1e-3 either side of the time gives the knot's tangent direction at
        // that point.
        Vector3 along = (KnotPoint(time + 1e-3f) - KnotPoint(time - 1e-3f)).normalized;

        Vector3 first, second;
        Quaternion rotation, secondRotation;
        // The trailing 0.1 is expected to shrink the ring radius to a tenth, 15 instead of the 150
        // that section 1 gets with the default.
        torus.CalculateTorus(time, 0, out first, out rotation, 0.1f);
        torus.CalculateTorus(time, 1, out second, out secondRotation);

        // Each section's rotation should turn local +z onto the knot tangent, so the section faces
        // along the curve.
        AssertClose(along, rotation * new Vector3(0f, 0f, 1f));
        Assert.Equal(15f, (first - center).magnitude, 2);
        // A zero dot product with the tangent puts the section in the plane perpendicular to the
        // knot.
        Assert.Equal(0f, Vector3.Dot(first - center, along), 2);
        Assert.Equal(150f, (second - center).magnitude, 1);
        // Five sections sit 72 degrees apart around the knot.
        float cos = Vector3.Dot((first - center).normalized, (second - center).normalized);
        Assert.Equal(72.0, Math.Acos(cos) * 180.0 / Math.PI, 1);
    }

    [Fact]
    public void APulseRaisesTheSpeedOffsetAlongItsCurve()
    {
        Torus torus = new GameObject("torus").AddComponent<Torus>();
        Host.Set(torus, "m_pulseSpeed", 3f);
        Host.Set(torus, "m_pulseSpeedCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        Host.Set(torus, "m_pulseSpeedDuration", 1f);
        torus.PulseSpeed();

        // The linear curve runs from 0 to 1 over one second, so 1.5 after 30 frames means half the
        // duration has passed (0.5 × 3).
        Host.Run(30);
        Assert.Equal(1.5f, torus.SpeedOffset, 3);
        Host.Run(40);
        // Once the curve ends, the offset holds at the full pulse speed of 3.
        Assert.Equal(3f, torus.SpeedOffset, 3);
        // A second pulse adds on top of the first, taking the offset from 3 to 6, so pulses
        // accumulate.
        torus.PulseSpeed();
        Host.Run(70);
        Assert.Equal(6f, torus.SpeedOffset, 3);
    }

    [Fact]
    public void AWorldCardAttachmentKeepsItsWorldOffsetWhileItsParentScales()
    {
        Transform parent = new GameObject("card").transform;
        parent.localScale = new Vector3(2f, 4f, 1f);
        Transform child = new GameObject("attachment").transform;
        child.parent = parent;
        // Under a parent scaled (2, 4, 1), a local position of (1, 1, 1) would sit at world (2, 4,
        // 1). The attachment is expected to move it back to world (1, 1, 1) within a frame.
        child.localPosition = new Vector3(1f, 1f, 1f);
        child.gameObject.AddComponent<WorldCardAttachment>();

        Host.Frame();
        AssertClose(new Vector3(1f, 1f, 1f), child.position);
        parent.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Host.Frame();
        AssertClose(new Vector3(1f, 1f, 1f), child.position);
    }

    [Fact]
    public void TriangulationSplitsASquareAroundItsCentre()
    {
        // The fifth point, index 4, is the centre of a 4 by 4 square.
        Vector2[] points = { new Vector2(0f, 0f), new Vector2(4f, 0f), new Vector2(4f, 4f), new Vector2(0f, 4f), new Vector2(2f, 2f) };
        int[] triangles = DelaunayTriangulator2D.TriangulatePolygon(points);

        // Four triangles, three indices each. Each one must use the centre, and together they must
        // cover the square's area of 16.
        Assert.Equal(12, triangles.Length);
        float area = 0f;
        for (int i = 0; i < triangles.Length; i += 3)
        {
            Assert.Contains(4, new[] { triangles[i], triangles[i + 1], triangles[i + 2] });
            Vector2 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
            // Half the absolute cross product of two edges gives the triangle's area whatever its
            // winding.
            area += Math.Abs((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) * 0.5f;
        }
        Assert.Equal(16f, area, 3);
    }
}
