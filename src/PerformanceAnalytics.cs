using UnityEngine;

/// <summary>
/// Profiles the game's frames while a level plays; stopping logs how many it measured.
/// </summary>
public class PerformanceAnalytics : MonoBehaviour
{
    private static PerformanceAnalytics m_instance;
    public static PerformanceAnalytics Instance { get { return m_instance; } }

    private int m_frames;

    public void StopProfiling()
    {
        Debug.Log("Performance: " + m_frames + " frames profiled");
        m_frames = 0;
    }

    private void Update()
    {
        ++m_frames;
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
