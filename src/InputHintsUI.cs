using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hints that show which button to press, each over a node of the scene until stopped or its time
/// is up.
/// </summary>
public static class InputHintsUI
{
    public enum HintType
    {
        WeaponAbility,
        ArtifactThrow
    }

    private static readonly Dictionary<HintType, KeyValuePair<Transform, float>> s_hints = new Dictionary<HintType, KeyValuePair<Transform, float>>();

    /// <summary>
    /// Shows the hint over a_anchor for a_duration seconds.
    /// </summary>
    public static void Hint(HintType a_type, Transform a_anchor, Transform a_follow, float a_duration)
    {
        s_hints[a_type] = new KeyValuePair<Transform, float>(a_anchor, Time.time + a_duration);
    }

    public static void StopHint(HintType a_type)
    {
        s_hints.Remove(a_type);
    }

    /// <summary>
    /// Stops every hint showing.
    /// </summary>
    public static void StopActiveHint()
    {
        s_hints.Clear();
    }
}
