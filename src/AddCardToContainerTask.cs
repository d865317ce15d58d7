/*
 * Graph action that moves the agent card into a chosen container through SendCardTask's SendCard
 * hook. The target is either the default container for the card's type or the container parameter.
 * The card is dealt there unless the target is a discard container, in which case it is discarded.
 * The action ends only when the deal or discard callback fires.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Add Card To Container")]
[Category("Card")]
public class AddCardToContainerTask : SendCardTask
{
    [SerializeField, HideInInspector]
    public BBParameter<CardContainer> m_container = new BBParameter<CardContainer>();
    [SerializeField, HideInInspector]
    public BBParameter<bool> m_useDefault = new BBParameter<bool>();

    protected override string info
    {
        get
        {
            string cardName = "Card";

            if (OverrideAgent != null)
            {
                cardName = OverrideAgent.ToString();
            }

            string containerName = "<b>?</b>";

            if (m_useDefault != null && m_useDefault.value)
            {
                containerName = "Default Container";
            }
            else if (m_container != null)
            {
                containerName = m_container.ToString();
            }

            return string.Format("Add {0} to {1}", cardName, containerName);
        }
    }

    protected override CardContainer TargetContainer
    {
        get
        {
            // With m_useDefault set the container comes from DeckManager by the card's type, and
            // the container parameter is ignored.
            if (m_useDefault.value)
            {
                return DeckManager.Instance.GetDefaultContainer(Card.CardType);
            }
            else
            {
                return m_container;
            }
        }
    }

    protected override void SendCard(Card a_card)
    {
        if (!DeckManager.Instance.IsDiscardContainer(TargetContainer))
        {
            Card.Deal(Card, TargetContainer, (c, cc) =>
            {
                EndAction();
            });
        }
        else
        {
            Card.Discard(Card, TargetContainer, (c, cc) =>
            {
                EndAction();
            });
        }
    }
}
