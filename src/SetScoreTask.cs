/*
 * Stores a card's current score in a blackboard variable, then sets the card data's modified score
 * to a configured value.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using UnityEngine;

[Category("Scoring")]
[Name("Set Card Score")]
public class SetScoreTask : ActionTaskCard
{
    [SerializeField, HideInInspector]
    public BBParameter<int> m_previousScore = new BBParameter<int>();

    [SerializeField, HideInInspector]
    public BBParameter<int> m_newScore = new BBParameter<int>();

    protected override string info
    {
        get
        {
            string result = base.info;

            result += "\n set score on " + agentInfo + " to " + m_newScore.value;

            return result;
        }
    }

    protected override void OnExecute()
    {
        base.OnExecute();

        // Without a usable agent the previous score reads 0 and no card is changed.
        if (agentObject == null || agentObject.IsNull)
        {
            m_previousScore.value = 0;
        }
        else
        {
            // Read before the write below, so it holds the score from before this task ran.
            m_previousScore.value = Card.ScoreValue;
            Card.CardData.ModifiedScoreValue = m_newScore.value;
        }

        EndAction();
    }
}
