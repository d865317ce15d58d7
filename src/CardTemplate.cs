using UnityEngine;

/// <summary>
/// How a card looks: its animated model and the components under it that show the card's values.
/// </summary>
public class CardTemplate : MonoBehaviour
{
    [SerializeField]
    private AnimatedProp m_animatedProp;

    public AnimatedProp AnimatedProp
    {
        get { return m_animatedProp; }
    }

    internal void SetCard(Card a_card)
    {
        foreach (CardTemplateComponent component in GetComponentsInChildren<CardTemplateComponent>(true))
        {
            component.SetCard(a_card);
        }
    }

    internal void Free(Card a_card)
    {
        foreach (CardTemplateComponent component in GetComponentsInChildren<CardTemplateComponent>(true))
        {
            component.Free(a_card);
        }
    }
}
