using UnityEngine;

/// <summary>
/// What the player's and the companion's stats share: each is on an object of its own, named after
/// it, and its texts and icon follow from that name ("Gold" is named by "stat_gold", titled by
/// "fortune_gold_blessing" or "fortune_gold_curse", and shown with "icon_gold").
/// </summary>
public static class NamedStat
{
    public static T Add<T>(Transform a_parent, string a_name) where T : Component
    {
        GameObject gameObject = new GameObject(a_name);
        gameObject.transform.parent = a_parent;
        return gameObject.AddComponent<T>();
    }

    private static string GetKey(Component a_stat)
    {
        return a_stat.name.ToLowerInvariant();
    }

    public static string GetIcon(Component a_stat)
    {
        return "icon_" + GetKey(a_stat);
    }

    public static IStringLibraryReader GetName(Component a_stat)
    {
        return new StringLink { Key = "stat_" + GetKey(a_stat) };
    }

    public static IStringLibraryReader GetFortuneTitle(Component a_stat, FortuneCard.FortuneType a_type)
    {
        return new StringLink { Key = "fortune_" + GetKey(a_stat) + "_" + a_type.ToString().ToLowerInvariant() };
    }

    /// <summary>
    /// A gain or a loss by the sign of the change.
    /// </summary>
    public static IStringLibraryReader GetAnnouncementReader(float a_diff)
    {
        return new StringLink { Key = a_diff < 0.0f ? "stat_loss" : "stat_gain" };
    }

    /// <summary>
    /// The size of the change ({0}) and the stat's name ({1}).
    /// </summary>
    public static object[] GetAnnouncementParams(Component a_stat, object a_diff)
    {
        return new object[] { a_diff, GetName(a_stat).GetValue(UIManager.StringLibrary) };
    }
}
