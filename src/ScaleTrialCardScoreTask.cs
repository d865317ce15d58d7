using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Raises a trial card's score by a bonus that grows with trial difficulty. Other card types pass
/// through unchanged.
/// </summary>
public class ScaleTrialCardScoreTask : ActionTaskCard
{
    [SerializeField, HideInInspector]
    public BBParameter<float> m_difficultyScale = new BBParameter<float>(0.2f);

    protected sealed override void OnExecute()
    {
        TrialCard trialCard = Card as TrialCard;

        if (trialCard != null)
        {
            // get the base score value
            int baseScoreValue = trialCard.OriginalScoreValue;

            // calculate a difficulty bonus
            int difficultyValue = (trialCard.Trial.Difficulty + 1); //- because difficulty is zero based
            // Example: base 10, difficulty 1 (value 2), scale 0.2 gives floor(4) = 4, so the score
            // becomes 14.
            int difficultyBonus = Mathf.FloorToInt(difficultyValue * baseScoreValue * m_difficultyScale.value);
            int calculatedScore = baseScoreValue + difficultyBonus;

            // set modifications to the trial
            trialCard.CardData.ModifiedScoreValue = calculatedScore;

        }

        EndAction();
    }
}
