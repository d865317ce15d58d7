/*
 * Graph action that banishes the agent card and ends in the banish callback; without a card it
 * ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Banish Card")]
[Category("Card")]
public class BanishCardTask : ActionTaskCard
{
    protected override void OnExecute()
    {
        var card = Card;

        if (card == null)
        {
            EndAction();
            return;
        }

        Card.DealData data = new Card.DealData()
        {
            Card = card,
            Callback = OnBanish
        };

        Card.Banish(data);
    }

    private void OnBanish(Card a_card, CardContainer a_container)
    {
        EndAction();
    }
}
