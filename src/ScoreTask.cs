/*
 * Adds the agent card's score value to a chosen score category, keyed by the card's data id. The
 * action ends when the player's score callback fires; with no usable agent it ends at once without
 * scoring.
 */
using Fentera.Modifiers;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Add Card Score")]
[Category("Scoring")]
public class ScoreTask : ActionTaskCard
{
    [SerializeField, HideInInspector]
    public BBParameter<ScoreCategoryEnum> m_scoreCategory = new BBParameter<ScoreCategoryEnum>();




    protected override string info
    {
        get
        {

            string info = base.info;

            info += "\n add points from " + agentInfo + " to " + m_scoreCategory;

            return info;

        }
    }

    protected sealed override void OnExecute()
    {
        base.OnExecute();
        // Both the reference and the agent's own IsNull flag are checked before Card is used.
        if (agentObject != null && agentObject.IsNull == false)
        {
            AddScore(Card, m_scoreCategory.value);
        }
        else
        {
            // Calling the completion directly ensures the action still ends when there is nothing
            // to score.
            OnScoreSet();
        }
    }


    private void AddScore( Card card , ScoreCategoryEnum category )
    {
        IStatModSource modSource = null;
        // The owning graph's modifier source, when it has one, is passed along with the score.
        IStatModSource ownerStatModSource = ownerSystem as IStatModSource;

        if (ownerStatModSource != null)
        {
            modSource = ownerStatModSource.StatModSource;
        }

        Fentera.Data.CardData cardData = card.CardData;

        Player.Instance.AddScore(category, cardData.Id, card.ScoreValue, true, modSource, OnScoreSet);
    }

    private void OnScoreSet()
    {
        EndAction();
    }
}
