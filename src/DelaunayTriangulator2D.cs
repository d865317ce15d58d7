using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Represents a 2D array index triangle.
/// </summary>
internal struct Triangle
{
    /// <summary>
    /// One vertex of the triangle.
    /// </summary>
    public int VertexA;

    /// <summary>
    /// One vertex of the triangle.
    /// </summary>
    public int VertexB;

    /// <summary>
    /// One vertex of the triangle.
    /// </summary>
    public int VertexC;

    /// <summary>
    /// Initializes a new instance of the Triangle struct.
    /// </summary>
    /// <param name="a_vertexA">Index of the triangle's first vertex.</param>
    /// <param name="a_vertexB">Index of the triangle's second vertex.</param>
    /// <param name="a_vertexC">Index of the triangle's third vertex.</param>
    public Triangle(int a_vertexA, int a_vertexB, int a_vertexC)
    {
        VertexA = a_vertexA;
        VertexB = a_vertexB;
        VertexC = a_vertexC;
    }
}

/// <summary>
/// Represents a 2D edge.
/// </summary>
internal class Edge
{
    /// <summary>
    /// One point of the edge.
    /// </summary>
    public int VertexA;

    /// <summary>
    /// One point of the edge.
    /// </summary>
    public int VertexB;

    /// <summary>
    /// Initializes a new instance of the Edge class.
    /// </summary>
    /// <param name="a_vertexA">Index of the vertex for the first point of the edge.</param>
    /// <param name="a_vertexB">Index of the vertex for the second point of the edge.</param>
    public Edge(int a_vertexA, int a_vertexB)
    {
        VertexA = a_vertexA;
        VertexB = a_vertexB;
    }

    /// <summary>
    /// Initializes a new instance of the Edge class.
    /// </summary>
    public Edge()
        : this(0, 0)
    {
    }

    /// <summary>
    /// Checks whether another edge joins the same two vertices, in either direction.
    /// </summary>
    /// <param name="other">The edge to compare with.</param>
    public bool Equals(Edge other)
    {
        return
            (VertexA == other.VertexB && VertexB == other.VertexA) ||
            (VertexA == other.VertexA && VertexB == other.VertexB);
    }
}

/// <summary>
/// Class for calculating 2D polygon triangulations.
/// </summary>
public static class DelaunayTriangulator2D
{
    /// <summary>
    /// Checks to see if a point is inside the circumcircle of a triangle.
    /// </summary>
    /// <param name="a_point">The 2D point being tested.</param>
    /// <param name="a_vertexA">The first vertex of the triangle.</param>
    /// <param name="a_vertexB">The second vertex of the triangle.</param>
    /// <param name="a_vertexC">The third vertex of the triangle.</param>
    /// <returns>True if the point is inside the circumcircle of the three triangle verteices, otherwise false.</returns>
    private static bool InCircle(Vector2 a_point, Vector2 a_vertexA, Vector2 a_vertexB, Vector2 a_vertexC)
    {
        // With all three y values equal the points are collinear and there is no circumcircle, so
        // the point counts as outside.
        if (Mathf.Approximately(a_vertexA.y, a_vertexB.y) &&
            Mathf.Approximately(a_vertexB.y, a_vertexC.y))
        {
            return false;
        }

        float m1, m2, mx1, mx2, my1, my2;
        float dx, dy, rsqr, drsqr;
        float xc, yc;

        // The edge from A to B is horizontal, so its perpendicular bisector is vertical at the
        // midpoint x. The centre is found on the bisector of B and C.
        if (Mathf.Approximately(a_vertexB.y, a_vertexA.y))
        {
            m2 = -(a_vertexC.x - a_vertexB.x) / (a_vertexC.y - a_vertexB.y);
            mx2 = (a_vertexB.x + a_vertexC.x) * 0.5f;
            my2 = (a_vertexB.y + a_vertexC.y) * 0.5f;

            mx1 = (a_vertexB.x + a_vertexA.x) * 0.5f;
            xc = mx1;
            yc = m2 * (xc - mx2) + my2;

            dx = a_vertexB.x - xc;
            dy = a_vertexB.y - yc;
        }
        else if (Mathf.Approximately(a_vertexC.y, a_vertexB.y))
        {
            m1 = -(a_vertexB.x - a_vertexA.x) / (a_vertexB.y - a_vertexA.y);
            mx1 = (a_vertexA.x + a_vertexB.x) * 0.5f;
            my1 = (a_vertexA.y + a_vertexB.y) * 0.5f;

            mx2 = (a_vertexC.x + a_vertexB.x) * 0.5f;
            xc = mx2;
            yc = m1 * (xc - mx1) + my1;

            dx = a_vertexB.x - xc;
            dy = a_vertexB.y - yc;
        }
        else
        {
            m1 = -(a_vertexB.x - a_vertexA.x) / (a_vertexB.y - a_vertexA.y);
            m2 = -(a_vertexC.x - a_vertexB.x) / (a_vertexC.y - a_vertexB.y);
            mx1 = (a_vertexA.x + a_vertexB.x) * 0.5f;
            mx2 = (a_vertexB.x + a_vertexC.x) * 0.5f;
            my1 = (a_vertexA.y + a_vertexB.y) * 0.5f;
            my2 = (a_vertexB.y + a_vertexC.y) * 0.5f;
            // Intersects the two perpendicular bisectors. m1 and m2 are their slopes, defined
            // because neither edge is horizontal here.
            xc = (m1 * mx1 - m2 * mx2 + my2 - my1) / (m1 - m2);
            yc = m1 * (xc - mx1) + my1;

            dx = a_vertexB.x - xc;
            dy = a_vertexB.y - yc;
        }

        rsqr = (dx * dx) + (dy * dy);

        dx = a_point.x - xc;
        dy = a_point.y - yc;
        drsqr = (dx * dx) + (dy * dy);

        // Points on the circle count as inside, so cocircular points also split the triangle.
        return drsqr <= rsqr;
    }

    /// <summary>
    /// Calculates the triangulation of a polygon.
    /// </summary>
    /// <param name="a_vertices">The vertices of the polygon.</param>
    /// <returns>
    /// Integer array of the triangulated polygon vertex indices, three per triangle.
    /// </returns>
    public static int[] TriangulatePolygon(Vector2[] a_vertices)
    {
        int _nv = a_vertices.Length;

        // Find the maximum and minimum vertices.
        float _xmin = a_vertices[0].x;
        float _ymin = a_vertices[0].y;
        float _xmax = _xmin;
        float _ymax = _ymin;
        int i;
        for (i = 1; i < _nv; ++i)
        {
            if (a_vertices[i].x < _xmin)
            {
                _xmin = a_vertices[i].x;
            }
            else if (a_vertices[i].x > _xmax)
            {
                _xmax = a_vertices[i].x;
            }

            if (a_vertices[i].y < _ymin)
            {
                _ymin = a_vertices[i].y;
            }
            else if (a_vertices[i].y > _ymax)
            {
                _ymax = a_vertices[i].y;
            }
        }

        float _dx = _xmax - _xmin;
        float _dy = _ymax - _ymin;
        float _dmax = (_dx > _dy) ? _dx : _dy;
        float _xmid = (_xmax + _xmin) * 0.5f;
        float _ymid = (_ymax + _ymin) * 0.5f;

        // Three extra vertices follow the inputs at indices _nv to _nv+2 and form a super-triangle
        // around the bounds. For bounds 0..10 on both axes: (-15,-5), (5,25), (25,-5).
        Vector2[] _v = new Vector2[3 + _nv];
        for (i = 0; i < _nv; ++i)
        {
            _v[i] = a_vertices[i];
        }

        _v[_nv] = new Vector2(_xmid - 2.0f * _dmax, _ymid - _dmax);
        _v[_nv + 1] = new Vector2(_xmid, _ymid + 2.0f * _dmax);
        _v[_nv + 2] = new Vector2(_xmid + 2.0f * _dmax, _ymid - _dmax);
        List<Triangle> _tris = new List<Triangle>();

        _tris.Add(new Triangle(_nv, _nv + 1, _nv + 2));
        for (i = 0; i < _nv; ++i)
        {
            List<Edge> _edges = new List<Edge>();
            for (int j = 0; j < _tris.Count; ++j)
            {
                if (InCircle(_v[i], _v[_tris[j].VertexA], _v[_tris[j].VertexB], _v[_tris[j].VertexC]))
                {
                    _edges.Add(new Edge(_tris[j].VertexA, _tris[j].VertexB));
                    _edges.Add(new Edge(_tris[j].VertexB, _tris[j].VertexC));
                    _edges.Add(new Edge(_tris[j].VertexC, _tris[j].VertexA));
                    // Decrementing j revisits the slot that the next triangle moved into after the
                    // removal.
                    _tris.RemoveAt(j);
                    --j;
                }
            }

            if (i >= _nv)
                continue;

            // An edge shared by two removed triangles lies inside the hole, so both copies are
            // dropped. Edges seen once form the hole's boundary.
            for (int j = _edges.Count - 2; j >= 0; --j)
            {
                for (int k = _edges.Count - 1; k >= (j + 1); --k)
                {
                    if (_edges[j].Equals(_edges[k]))
                    {
                        _edges.RemoveAt(k);
                        _edges.RemoveAt(j);
                        // After removing k and j the outer loop moves on. The extra decrement
                        // keeps k from passing the shortened list.
                        --k;
                    }
                }
            }

            for (int j = 0; j < _edges.Count; ++j)
            {
                // Each boundary edge plus the new point makes one new triangle. Winding follows
                // the edge order and is not normalised.
                _tris.Add(new Triangle(_edges[j].VertexA, _edges[j].VertexB, i));
            }

            _edges.Clear();
        }

        // Drops every triangle that touches a super-triangle vertex, leaving only indices into
        // a_vertices.
        for (int _i = _tris.Count - 1; _i >= 0; --_i)
        {
            if (_tris[_i].VertexA < _nv && _tris[_i].VertexB < _nv && _tris[_i].VertexC < _nv) continue;
            _tris.RemoveAt(_i);
        }

        _tris.TrimExcess();
        int[] _result = new int[3 * _tris.Count];
        for (int _i = 0; _i < _tris.Count; ++_i)
        {
            _result[3 * _i] = _tris[_i].VertexA;
            _result[3 * _i + 1] = _tris[_i].VertexB;
            _result[3 * _i + 2] = _tris[_i].VertexC;
        }

        return _result;
    }
}
