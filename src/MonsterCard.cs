using UnityEngine;

/// <summary>
/// A card of monsters, as many as its count.
/// </summary>
public class MonsterCard : Card
{
    [SerializeField]
    private int m_count = 1;
    [SerializeField]
    private AIRef m_primaryAIRef;
    [SerializeField]
    private int m_monsterCategory;

    private CardMark m_mark;

    public int Count
    {
        get { return m_count; }
    }

    /// <summary>
    /// The enemy type that leads its monsters.
    /// </summary>
    public AIRef PrimaryAIRef
    {
        get { return m_primaryAIRef; }
    }

    public int MonsterCategory
    {
        get { return m_monsterCategory; }
    }

    /// <summary>
    /// Puts a copy of the mark on the card in place of the one it had; null takes it off.
    /// </summary>
    public void SetMark(CardMark a_mark)
    {
        if (m_mark != null)
        {
            Destroy(m_mark.gameObject);
        }
        m_mark = a_mark != null ? (CardMark)Instantiate(a_mark, transform.position, transform.rotation, transform) : null;
    }
}
