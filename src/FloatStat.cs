using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// Stat that represents a float value, like morale
/// </summary>
public abstract class FloatStat : Stat<float>, IStat<int>
{
    /// <summary>
    /// Announcement for when a stat increases or decreases its value
    /// </summary>
    public static Announcement GetAnnouncement(IAnnouncementStat<float> a_stat, float a_diff)
    {
        IStringLibraryReader reader = a_stat.GetAnnouncementReader(a_diff);
        Announcement.IconData data = new Announcement.IconData();
        data.SpriteName.value = a_stat.AnnouncementIcon;
        // The parameters get the magnitude only, so a diff of -3 is shown as 3. The sign is
        // carried only by the reader chosen from the signed diff.
        return new Announcement(reader, UIManager.StringLibrary, data, a_stat.GetAnnouncementParams(Mathf.Abs(a_diff)));
    }

    /// <summary>
    /// Create the mod component to attach to game object hierarchy
    /// </summary>
    override protected StatModification<float> CreateModification(float a_diff, IStatModSource a_source)
    {
        FloatStatModification floatMod = gameObject.AddComponent<FloatStatModification>();
        floatMod.Init(a_diff, a_source);
        return floatMod;
    }

    /// <summary>
    /// Get the difference between the stat and the passed in value
    /// </summary>
    override protected float GetDiff(float a_in)
    {
        return a_in - Value;
    }

    /// <summary>
    /// Get the change type for the given diff
    /// </summary>
    override protected ChangeType GetChangeType(float a_diff)
    {
        // An exact zero diff gives None, so neither notice fires, though OnUpdated still runs.
        if (a_diff > 0.0f)
        {
            return ChangeType.Increase;
        }
        else if (a_diff < 0.0f)
        {
            return ChangeType.Decrease;
        }
        else
        {
            return ChangeType.None;
        }
    }

    void IStat<int>.Set(int a_value, System.Action<Agent> a_callback, IStatModSource a_source)
    {
        // The int is widened to float and goes through the same Direct or Queue handling.
        Set(a_value, a_callback, a_source);
    }

    int IStat<int>.Get()
    {
        // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        return (int)Get();
    }
}
