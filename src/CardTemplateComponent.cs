using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A part of a card's template that shows one of the card's values. It is given the card when the
/// card shows, and freed when the card goes.
/// </summary>
public abstract class CardTemplateComponent : MonoBehaviour
{
    /// <summary>
    /// The labels that show wear with the card.
    /// </summary>
    public virtual IEnumerable<UILabel> WearLabels
    {
        get { yield break; }
    }

    public virtual void SetCard(Card a_card)
    {
    }

    protected virtual void OnFree(Card a_card)
    {
    }

    internal void Free(Card a_card)
    {
        OnFree(a_card);
    }
}
