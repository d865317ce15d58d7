using UnityEngine;

/// <summary>
/// A place that holds cards, the Card objects under it. It tells when one of them is hovered.
/// </summary>
public class CardContainer : MonoBehaviour
{
    public delegate void CardHoveredDelegate(CardContainer a_container, Card a_card, bool a_hovered);

    public event CardHoveredDelegate OnCardHoveredEvent;

    private void Awake()
    {
        foreach (Card card in GetComponentsInChildren<Card>(true))
        {
            Card hovered = card;
            card.Selectable.OnHoverEvent += (a_selectable, a_hovered) =>
            {
                if (OnCardHoveredEvent != null)
                {
                    OnCardHoveredEvent(this, hovered, a_hovered);
                }
            };
        }
    }
}
