using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// Stat that represents an integer value, like gold
/// </summary>
public abstract class IntStat : Stat<int>, IStat<float>
{
    /// <summary>
    /// Announcement for when a stat increases or decreases its value
    /// </summary>
    public static Announcement GetAnnouncement(IAnnouncementStat<int> a_stat, int a_diff)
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
    override protected StatModification<int> CreateModification(int a_diff, IStatModSource a_source)
    {
        IntStatModification intMod = gameObject.AddComponent<IntStatModification>();
        intMod.Init(a_diff, a_source);
        return intMod;
    }

    /// <summary>
    /// Get the difference between the stat and the passed in value
    /// </summary>
    override protected int GetDiff(int a_in)
    {
        return a_in - Value;
    }

    /// <summary>
    /// Get the change type for the given diff
    /// </summary>
    override protected ChangeType GetChangeType(int a_diff)
    {
        // The int is promoted to float for these comparisons, which gives the same result as
        // comparing against 0.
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
            // A zero diff raises no notice, though OnUpdated still runs.
            return ChangeType.None;
        }
    }

    public void Set(float a_value, System.Action<Agent> a_callback, IStatModSource a_source)
    {
        // The cast truncates toward zero: 3.7 gives 3 and -3.7 gives -3. Floats outside the int
        // range give an unspecified result in an unchecked context.
        base.Set((int)a_value, a_callback, a_source);
    }

    float IStat<float>.Get()
    {
        return Get();
    }
}
