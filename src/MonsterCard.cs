using UnityEngine;

/// <summary>
/// A card of monsters, as many as its count.
/// </summary>
public class MonsterCard : Card
{
    [SerializeField]
    private int m_count = 1;

    public int Count
    {
        get { return m_count; }
    }
}
