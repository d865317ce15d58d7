/*
 * Draws a ribbon trail in world space behind a moving transform by rebuilding a dynamic mesh every
 * frame. LateUpdate samples the world positions of two local points, pointA and pointB, at most
 * once per 1/60 s of fixed time, into two splines with matching timestamps, and keeps at most 96
 * samples. Each sample is split into four subdivision points, each giving one vertex pair across
 * the ribbon. Colors fade with sample age over fadeTime, and UVs follow the chosen TrailMode.
 * Samples older than fadeTime are not drawn, FadeAndDestroy removes the object after fadeTime, and
 * OnDisable clears all samples so a re-enabled trail starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class TrailWorldSpace : MonoBehaviour
{
    public enum TrailMode
    {
        Smear,
        Clamp,
        Distance,
    }

    /// <summary>
    /// Minimum gap, in Time.fixedTime, between two samples.
    /// </summary>
    private const float m_sampleInterval = 1f / 60f;

    /// <summary>
    /// When null no samples are taken, but samples already held are still drawn and keep fading.
    /// </summary>
    private Transform parentTransform;
    public Transform ParentTransform { get { return parentTransform; } set { parentTransform = value; } }

    /// <summary>
    /// Local-space offsets on the parent; their world positions form the two edges of the ribbon.
    /// </summary>
    public Vector3 pointA;
    public Vector3 pointB;

    public float fadeTime;
    public Color startColor;
    public Color endColor;
    public AnimationCurve alphaCurve;
    public TrailMode mode;

    /// <summary>
    /// Used only by TrailMode.Distance, to scale the V coordinate per metre travelled along edge A.
    /// </summary>
    public float repeatsPerMeter = 1f;

    private const int m_maxSamples = 96;
    private const int m_subdivision = 4;

    Spline m_splineA = new Spline(m_maxSamples);
    Spline m_splineB = new Spline(m_maxSamples);
    /// <summary>
    /// Time.time of each sample, index-aligned with the points of both splines; its count serves as
    /// the sample count.
    /// </summary>
    private List<float> m_trailTime = new List<float>();
    private float m_lastSampleTime;

    /// <summary>
    /// Sizes follow the sample limits: 96 samples * 4 subdivisions * 2 edges = 768 vertices, and 96
    /// * 4 - 1 = 383 quads of six indices each = 2298.
    /// </summary>
    private Vector3[] m_meshVertices = new Vector3[768];
    private Color[] m_meshColors = new Color[768];
    private Vector2[] m_meshUVs = new Vector2[768];
    private int[] m_meshIndices = new int[2298];
    private Mesh m_mesh;

    public void FadeAndDestroy()
    {
        // Invoke calls DoDestroy by name after fadeTime seconds, so the samples taken so far fade
        // over fadeTime before the object goes.
        Invoke("DoDestroy", fadeTime);
    }

    private void DoDestroy()
    {
        ObjectUtils.Destroy(gameObject);
    }

    private void Awake()
    {
        m_mesh = GetComponent<MeshFilter>().mesh;
        // The mesh is rewritten every frame in LateUpdate, so it is marked dynamic.
        m_mesh.MarkDynamic();
    }

    /// <summary>
    /// The mesh is this trail's own instance, made when Awake read it.
    /// </summary>
    private void OnDestroy()
    {
        Destroy(m_mesh);
    }

    private void OnDisable()
    {
        // Resetting the last sample time lets the first LateUpdate after re-enabling take a sample
        // at once.
        m_lastSampleTime = 0f;
        m_splineA.Clear();
        m_splineB.Clear();
        m_trailTime.Clear();
        m_mesh.Clear();
    }

    /// <summary>
    /// Runs after every Update in the frame, so the parent's position for this frame is final when
    /// sampled.
    /// </summary>
    private void LateUpdate()
    {
        // handle sample update
        if (parentTransform && (Time.fixedTime - m_lastSampleTime) >= m_sampleInterval)
        {
            // Past the limit each new sample drops the oldest one, so the newest m_maxSamples
            // entries are drawn.
            if (m_trailTime.Count == m_maxSamples)
            {
                Debug.LogWarning("TrailWorldSpace has sampled more points than geometry allows", this);
                m_splineA.RemoveFirst();
                m_splineB.RemoveFirst();
                m_trailTime.RemoveAt(0);
            }

            m_lastSampleTime = Time.fixedTime;
            m_splineA.Add(parentTransform.TransformPoint(pointA));
            m_splineB.Add(parentTransform.TransformPoint(pointB));
            m_trailTime.Add(Time.time);
        }

        // A quad needs two samples, so with fewer the mesh is left as it was.
        if (m_trailTime.Count < 2)
            return;


        // compute the max vertex to draw
        int numVerts = Mathf.Min(m_trailTime.Count, m_maxSamples);

        // compute the min vertex to draw
        int minVert = -1;
        // Samples are stored oldest first, so the first one within fadeTime is the oldest still
        // visible.
        for (int i = 0; i < m_trailTime.Count; ++i)
        {
            float time = m_trailTime[i];
            if ((Time.time - time) <= fadeTime)
            {
                minVert = i;
                break;
            }
        }

        // -1 means every sample has faded: minVert = numVerts makes the draw loop run zero times,
        // so only the cleared index array is uploaded. Otherwise one older sample is kept, so the
        // segment leading into the first visible sample is still drawn. E.g. ages 0.9, 0.6, 0.3, 0
        // with fadeTime 0.5 match at index 2, giving minVert 1.
        if (minVert == -1)
        {
            minVert = numVerts;
        }
        else
        {
            minVert = Mathf.Clamp(minVert - 1, 0, numVerts);
        }

        // Zeroing every slot turns slots not written this frame into degenerate triangles on
        // vertex 0, instead of leaving last frame's triangles.
        Array.Clear(m_meshIndices, 0, m_meshIndices.Length);

        float distanceTraveled = 0f;
        float invSubdivision = 1f / m_subdivision;
        // Maps a subdivision index to a spline parameter: with 10 samples invSamples is 1/40, so
        // sample 3, subdivision 2 gives distT 14 and t 0.35.
        float invSamples = 1f / (numVerts * m_subdivision);
        float invFadeTime = 1f / fadeTime;

        // Walks from the newest sample back to minVert and, within each sample, from the last
        // subdivision to the first, so vertices and Distance UVs run head to tail.
        for (int i = numVerts-1; i >= minVert; --i)
        {
            bool isStart = (i == (numVerts - 1));

            // compute the current spline time
            int sampleTime = i * m_subdivision;

            // get the spline time and the previous time for interpolation
            float time = m_trailTime[i];
            // The newest sample has no later one, so its colors blend toward its own time.
            float nextTime = isStart ? time : m_trailTime[i + 1];

            // compute a leading and trailing vertex
            for (int j = (m_subdivision - 1); j >= 0; --j)
            {
                // compute vertex indices
                int vertInd0 = ((i - minVert) * m_subdivision * 2) + (j * 2);
                // Vertices are packed from minVert: sample i, subdivision j takes slots
                // 2*(4*(i-minVert)+j) and the next one; e.g. minVert 0, i 3, j 2 gives 28 and 29.
                int vertInd1 = vertInd0 + 1;

                // compute position
                int distT = sampleTime + j;
                // Both edges are read at the same parameter, so each vertex pair spans the
                // ribbon's width.
                float t = distT * invSamples;
                m_meshVertices[vertInd0] = m_splineA.GetPointAtTime(t);
                m_meshVertices[vertInd1] = m_splineB.GetPointAtTime(t);

                // compute color
                float blendTime = Mathf.Lerp(time, nextTime, j * invSubdivision);
                // Color follows the age of a time interpolated between this sample and the next,
                // reaching endColor at fadeTime; e.g. time 1.0, nextTime 1.02 and j 2 give
                // blendTime 1.01.
                float fadeT = Mathf.Clamp01((Time.time - blendTime) * invFadeTime);
                Color c = Color.Lerp(startColor, endColor, fadeT);
                if (alphaCurve != null)
                {
                    // The alpha curve takes age measured from the last sample time rather than the
                    // current time, and scales the already lerped alpha.
                    fadeT = Mathf.Clamp01((m_lastSampleTime - blendTime) * invFadeTime);
                    c = new Color(c.r, c.g, c.b, c.a * alphaCurve.Evaluate(fadeT));
                }
                m_meshColors[vertInd0] = c;
                m_meshColors[vertInd1] = c;

                switch (mode)
                {
                    case TrailMode.Smear:
                        {
                            // set the uv
                            m_meshUVs[vertInd0] = new Vector2(0f, 0f);
                            // Every pair gets the same two UVs, so nothing varies along the
                            // trail's length.
                            m_meshUVs[vertInd1] = new Vector2(1f, 1f);
                        }
                        break;
                    case TrailMode.Clamp:
                        {
                            // set the uv
                            m_meshUVs[vertInd0] = new Vector2(0f, t);
                            // V follows the spline parameter t, so the texture is stretched once
                            // over the drawn range.
                            m_meshUVs[vertInd1] = new Vector2(1f, t);

                        }
                        break;
                    case TrailMode.Distance:
                        {
                            // The distance from the previous subdivision point gives the V
                            // coordinate. The texture repeats repeatsPerMeter times a metre.
                            float prevT = (distT-1) * invSamples;
                            Vector3 prevPt = m_splineA.GetPointAtTime(prevT);
                            float segmentLength = Vector3.Distance(m_meshVertices[vertInd0], prevPt);

                            // V drops with distance walked from the head; e.g. a 0.5 m step with
                            // repeatsPerMeter 2 lowers it by 1.
                            distanceTraveled -= segmentLength * repeatsPerMeter;

                            m_meshUVs[vertInd0] = new Vector2(0f, distanceTraveled);
                            m_meshUVs[vertInd1] = new Vector2(1f, distanceTraveled);
                        }
                        break;
                    default:
                        // Any TrailMode outside the three values throws.
                        throw new ArgumentOutOfRangeException();
                }

                // set the indices
                if (!isStart || j < (m_subdivision - 1))
                {
                    // The newest sample's last subdivision has no following pair, so it builds no
                    // quad; every other pair joins the next pair (vertInd0 + 2 and + 3) in two
                    // triangles. Slots are placed at distT * 6, so with 96 samples the highest is
                    // 382 * 6 + 5 = 2297, within the 2298-entry array.
                    int baseIdx = distT * 6;
                    int idx0 = baseIdx + 0;
                    int idx1 = baseIdx + 1;
                    int idx2 = baseIdx + 2;
                    int idx3 = baseIdx + 3;
                    int idx4 = baseIdx + 4;
                    int idx5 = baseIdx + 5;

                    int j0 = vertInd0 + 2;
                    int j1 = vertInd0 + 3;

                    m_meshIndices[idx0] = vertInd0;
                    m_meshIndices[idx1] = vertInd1;
                    m_meshIndices[idx2] = j0;

                    m_meshIndices[idx3] = j0;
                    m_meshIndices[idx4] = vertInd1;
                    m_meshIndices[idx5] = j1;
                }
            }
        }

        // Clearing drops the old triangles before the arrays are replaced; all 768 entries of each
        // array are assigned, including ones no triangle uses.
        m_mesh.Clear();
        m_mesh.vertices = m_meshVertices;
        m_mesh.colors = m_meshColors;
        m_mesh.uv = m_meshUVs;
        m_mesh.SetTriangles(m_meshIndices, 0);
        // Passing false keeps the mesh readable, which the next frame's rewrite needs.
        m_mesh.UploadMeshData(false);
    }
}
