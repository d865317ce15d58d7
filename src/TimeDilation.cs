using UnityEngine;

/// <summary>
/// Slows the game for a moment of an ability: Process slows time to its scale for its duration of
/// real time, then time runs as it did before; Cancel ends it early.
/// </summary>
public class TimeDilation : MonoBehaviour
{
    [SerializeField]
    private float m_timeScale = 0.25f;
    [SerializeField]
    private float m_duration = 0.5f;

    private bool m_active;
    private float m_previousTimeScale;
    private float m_endTime;

    public void Process()
    {
        if (!m_active)
        {
            m_active = true;
            m_previousTimeScale = Time.timeScale;
        }
        Time.timeScale = m_timeScale;
        m_endTime = Time.realtimeSinceStartup + m_duration;
    }

    public void Cancel()
    {
        if (m_active)
        {
            m_active = false;
            Time.timeScale = m_previousTimeScale;
        }
    }

    private void Update()
    {
        if (m_active && Time.realtimeSinceStartup >= m_endTime)
        {
            Cancel();
        }
    }
}
