/*
 * Graph action that gathers cards from a list of card links plus newly created chance cards and
 * hands them all to the currently running chance card task, ending when that task calls back. It
 * also reports its directly set cards as a card holder and carries the Chance keyword.
 */
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion.Serialization;
using UnityEngine;

[System.Serializable]
[Name("Add Chance Cards")]
[Category("Chance Cards")]
public class AddChanceCardTask : ActionTask, ICardHolder, IKeywordOwner
{
    [SerializeField, HideInInspector]
    public BBParameter<List<CardLink>> m_bbCards = new BBParameter<List<CardLink>>();

    [SerializeField, HideInInspector]
    [IncludeParseVariables]
    public List<ChanceCardTask.ChanceTypeDescriptor> m_chanceTypeDescriptors = new List<ChanceCardTask.ChanceTypeDescriptor>();

    protected override string info
    {
        get
        {
            return "Add cards to the running chance card task";
        }
    }

    protected override void OnExecute()
    {
        var cards = new List<Card>();

        if (m_bbCards.value != null)
        {
            cards.AddRange(m_bbCards.value.Resolve());
        }

        // Each descriptor creates Count cards of its chance type after the linked cards; e.g.
        // descriptors with counts 2 and 1 add three new cards.
        foreach (var descriptor in m_chanceTypeDescriptors)
        {
            for (int i = 0; i < descriptor.Count; ++i)
            {
                cards.Add(ChanceCardTask.CreateChanceCard(descriptor.ChanceType));
            }
        }

        ChanceCardTask.RunningTask.AddCards(cards, () => EndAction());
    }

    public IEnumerable<Card> GetCards()
    {
        // A list bound to the blackboard is not reported, and links that resolve to null are
        // skipped.
        if (!m_bbCards.useBlackboard && m_bbCards.value != null)
        {
            for (int i = 0; i < m_bbCards.value.Count; ++i)
            {
                var card = m_bbCards.value[i].Resolve();
                if (card != null)
                {
                    yield return card;
                }
            }
        }
    }

    public IEnumerable<Keyword> Keywords
    {
        get
        {
            yield return Keyword.Chance;
        }
    }
}
