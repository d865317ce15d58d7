using UnityEngine;

/// <summary>
/// The platform's achievements, which a modded save may not earn.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    private static AchievementManager m_instance;
    public static AchievementManager Instance { get { return m_instance; } }

    public bool Disabled { get; private set; }

    public void DisableAchievements()
    {
        Disabled = true;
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
