using System.Collections.Generic;

/// <summary>
/// Lists in general.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// Puts the list in a random order, drawn from the engine's random numbers.
    /// </summary>
    public static void Shuffle<T>(this List<T> a_list)
    {
        for (int i = a_list.Count - 1; i > 0; --i)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = a_list[i];
            a_list[i] = a_list[j];
            a_list[j] = swap;
        }
    }
}
