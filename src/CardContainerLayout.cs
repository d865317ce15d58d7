using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where a container's cards lie, in its own space: stacked from its origin, each card one spacing
/// further than the card below it.
/// </summary>
public class CardContainerLayout : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_cardSpacing = new Vector3(0f, 0.01f, 0f);

    public Vector3 CardSpacing
    {
        get { return m_cardSpacing; }
    }

    public Vector3 GetPosition(Card a_card, List<Card> a_cards, int a_index)
    {
        return m_cardSpacing * a_index;
    }

    public Quaternion GetRotation(Card a_card, List<Card> a_cards, int a_index)
    {
        return Quaternion.identity;
    }

    public Vector3 GetScale(Card a_card, List<Card> a_cards)
    {
        return Vector3.one;
    }
}
