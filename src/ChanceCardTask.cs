using System;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// Gathers a deck of chance cards into its container: while it runs, its action can add cards to it,
/// made from its prefab for each kind of chance. It ends once its action has.
/// </summary>
public class ChanceCardTask : ActionTask
{
    public enum ChanceType
    {
        Gain,
        Pain
    }

    [Serializable]
    public class ChanceTypeDescriptor
    {
        public int Count = 1;
        public ChanceType ChanceType;
    }

    [SerializeField]
    public BBParameter<CardContainer> m_container = new BBParameter<CardContainer>();

    /// <summary>
    /// The prefab of each kind of chance card, in the order of ChanceType.
    /// </summary>
    [SerializeField]
    public List<CardLink> m_chanceCards = new List<CardLink>();

    [SerializeField]
    public ActionTask m_action;

    public static ChanceCardTask RunningTask { get; private set; }

    /// <summary>
    /// A new card of that kind, made offscreen.
    /// </summary>
    public static Card CreateChanceCard(ChanceType a_type)
    {
        return Card.Create(RunningTask.m_chanceCards[(int)a_type].Resolve(), DeckManager.Instance.OffscreenContainer, true);
    }

    /// <summary>
    /// Deals the cards into the chance deck, then calls back once the last has arrived.
    /// </summary>
    public void AddCards(List<Card> a_cards, Action a_callback)
    {
        CardBatchDeal.Data batch = new CardBatchDeal.Data { Cards = a_cards, Callback = a_data => a_callback() };
        CardBatchDeal deal = new CardBatchDeal(batch);
        foreach (Card card in a_cards)
        {
            Card.Deal(card, m_container.value, (a_card, a_container) => deal.Arrived());
        }
        deal.Arrived(0);
    }

    protected override void OnExecute()
    {
        RunningTask = this;
        if (m_action != null)
        {
            m_action.SetOwnerSystem(ownerSystem);
            m_action.ExecuteAction(m_agent, m_blackboard, null, a_success => Finish());
        }
        else
        {
            Finish();
        }
    }

    private void Finish()
    {
        RunningTask = null;
        EndAction();
    }
}
