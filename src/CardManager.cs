using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's cards, found by their ids.
/// </summary>
public class CardManager : MonoBehaviour
{
    private static CardManager m_instance;
    public static CardManager Instance { get { return m_instance; } }

    [SerializeField]
    private List<Card> m_cards = new List<Card>();

    public Card GetCardById(string a_id)
    {
        return m_cards.Find(a_card => a_card.CardData.Id == a_id);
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
