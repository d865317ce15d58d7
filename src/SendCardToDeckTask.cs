/*
 * Sends the agent card to the default deck container for its card type. It deals the card there
 * once the base task has released it from the player, then ends the action.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

[Name("Send Card To Deck")]
[Category("Card")]
public class SendCardToDeckTask : SendCardTask
{
    protected sealed override CardContainer TargetContainer
    {
        get
        {
            // Resolved again on each access from the card's type.
            return DeckManager.Instance.GetDefaultContainer( Card.CardType );
        }
    }

    protected sealed override string info
    {
        get
        {
            return string.Format("Send {0} to Deck", agentInfo);
        }
    }

    protected sealed override void SendCard(Card a_card)
    {


        Card.DealData dealData = new Card.DealData()
        {
            Card = Card,
            ToContainer = TargetContainer,
                

        };

        Card.Deal(dealData);

        EndAction();
    }


}
