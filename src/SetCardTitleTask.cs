/*
 * Overrides the agent card's displayed title with a blackboard StringLink; without a card the
 * action simply ends.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Category("Card")]
[Name("Set Card Title")]
public class SetCardTitleTask : ActionTaskCard
{
    [SerializeField, HideInInspector]
    public BBParameter<StringLink> m_title = new BBParameter<StringLink>();


    protected override string info
    {
        get
        {
            // The summary names the agent and the title parameter.
            return string.Format("Set {0} title to {1}", agentInfo, m_title);
        }
    }

    protected sealed override void OnExecute()
    {
        Card card = Card;
        if (card != null)
        {
            card.SetOverrideTitle(m_title.value);
        }
        EndAction();
    }
}
