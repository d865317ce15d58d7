/*
 * Base for tasks that move the agent card: the card is released from the player toward
 * TargetContainer, and the subclass's SendCard callback completes the move; a null card ends the
 * action at once.
 */
using NodeCanvas.Framework;

[NodeCanvas.Framework.Task.AllowNullAgentAttribute]
public abstract class SendCardTask : ActionTaskCard
{

    abstract protected CardContainer TargetContainer { get; }
    abstract protected void SendCard(Card a_card);

    protected sealed override void OnExecute()
    {
        Card card = Card;
        if (card == null)
        {
            EndAction();
            return;
        }

        card.ReleaseFromPlayer(TargetContainer, SendCard);
    }


}
