using System.Collections;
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

    /// <summary>
    /// The card templates, which load before the table is played.
    /// </summary>
    public class CardTemplates
    {
        /// <summary>
        /// The templates ship with the scene here, so they are ready a frame later.
        /// </summary>
        public IEnumerator PreloadCardTemplates()
        {
            yield return null;
        }
    }

    private readonly CardTemplates m_templates = new CardTemplates();

    public CardTemplates Templates
    {
        get { return m_templates; }
    }

    /// <summary>
    /// The campfire's art ships with the scene here, so it is ready a frame later.
    /// </summary>
    public IEnumerator PreloadCampfireArt()
    {
        yield return null;
    }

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
