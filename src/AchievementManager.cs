using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The platform's achievements, which a modded save may not earn. The graphs' counts toward one are
/// added up in the profile and the total handed to the platform.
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

    private void OnAchievementCount(string a_id, int a_value)
    {
        if (Disabled)
        {
            return;
        }
        Dictionary<string, int> counts = ProfileManager.Instance.Profile.AchievementCounts;
        int count;
        counts.TryGetValue(a_id, out count);
        counts[a_id] = count + a_value;
        Fentera.Platform.PlatformLocator.GetCurrentPlatform().SetAchievementCount(a_id, counts[a_id]);
    }

    private void Awake()
    {
        m_instance = this;
        AddAchievementCountTask.OnAchievementCount += OnAchievementCount;
    }

    private void OnDestroy()
    {
        AddAchievementCountTask.OnAchievementCount -= OnAchievementCount;
        m_instance = null;
    }
}
