/*
 * Base classes for NodeCanvas action tasks whose agent is a CardLink, exposing the resolved card;
 * each read of Card resolves the link again and gives null without an agent.
 */
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

public abstract class ActionTaskCard : ActionTask<CardLink>, ICardHolder
{
    public Card Card
    {
        get
        {
            if (agentObject != null)
            {
                return agentObject.Resolve();
            }

            return null;
        }
    }

    public IEnumerable<Card> GetCards()
    {
        // Only a directly assigned override agent is reported; a blackboard-bound or default agent
        // yields nothing.
        if (agentIsOverride && !overrideAgent.useBlackboard)
        {
            if (!agent.IsNull)
            {
                var card = Card;
                if (card != null)
                {
                    yield return card;
                }
            }
        }
    }
}

public abstract class ActionTaskCompanionCard : ActionTask<CardLink>
{
    public CompanionCard Card
    {
        get
        {
            if (agentObject != null)
            {
                return agentObject.Resolve() as CompanionCard;
            }

            return null;
        }
    }
}
