/*
 * Graph action that activates the agent card with the activation config matching its type, ending
 * when activation calls back. For an encounter card, pending token and shard bets are lost first.
 * If this task is the last step of a node with no outgoing connections, the graph's owning
 * encounter card is returned before activation. Equipped equipment cards are not activated; the
 * action just ends.
 */
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Activate Card")]
[Category("Card")]
public class AddCardToEncounterContainerTask : ActionTaskCard
{
    [SerializeField]
    [HideInInspector]
    [IncludeParseVariables]
    public List<CardActivationConfig> m_configs = new List<CardActivationConfig>();

    public override IEnumerable<string> IconNames
    {
        get
        {
            yield return "task_activate";
        }
    }

    protected override string info
    {
        get
        {
            string cardName = "Card";

            if (OverrideAgent != null)
            {
                cardName = OverrideAgent.ToString();
            }

            return string.Format("Activate {0}", cardName);
        }
    }

    protected override void OnExecute()
    {
        var card = Card;

        if (card != null)
        {
            if (card is EncounterCard)
            {
                if (TokenManager.Instance.HasBet)
                {
                    // LoseBet is given OnExecute as its callback, so the checks run again from the
                    // top; activation goes on only in a run where neither manager has a bet.
                    StartCoroutine(TokenManager.Instance.LoseBet(OnExecute));
                    return;
                }
                if (ShardManager.Instance.HasBet)
                {
                    StartCoroutine(ShardManager.Instance.LoseBet(OnExecute));
                    return;
                }

                var encounter = CardProcessor.GetOwnerCard(ownerSystem) as EncounterCard;
                if (encounter != null)
                {
                    var taskAssignable = node as ITaskAssignable;
                    // The task counts as ending the branch if it is the node's own task, or one
                    // listed in a task holder assigned to the node, and the node has no outgoing
                    // connections.
                    if (taskAssignable != null && node.outConnections.Count == 0)
                    {
                        bool doReturn = false;

                        if (taskAssignable.task == this)
                        {
                            doReturn = true;
                        }
                        else
                        {
                            var holder = taskAssignable.task as ITaskHolder;
                            if (holder != null)
                            {
                                if (holder.Tasks.Contains(this))
                                {
                                    doReturn = true;
                                }
                            }
                        }

                        if (doReturn)
                        {
                            encounter.Return();
                        }
                    }
                }
            }

            if (CanActivate(card))
            {
                // Picks the first config whose runtime type equals the card's
                // ActivationConfigType; with none it passes null.
                var config = m_configs.FirstOrDefault(c => c.GetType() == card.ActivationConfigType);

                Card.Activate(card, config, CardProcessor.GetOwner<ITaskSystem>(ownerSystem), OnComplete);
            }
            else
            {
                EndAction();
            }
        }
        else
        {
            EndAction();
        }
    }

    /// <summary>
    /// An equipment card already equipped in the player's inventory is refused; every other card
    /// may activate.
    /// </summary>
    private bool CanActivate(Card a_card)
    {
        if (a_card is EquipmentCard && Inventory.IsEquipped(Player.Instance.InventoryData, a_card as EquipmentCard))
        {
            return false;
        }

        return true;
    }

    private void OnComplete(Card a_card)
    {
        EndAction();
    }
}
