/*
 * Adds a fixed quantity to a chosen score category under the "generic" key through the player. The
 * action ends only when the player reports the score as set.
 */
using Fentera.Modifiers;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Add General Score")]
[Category("Scoring")]
public class ScoreAnythingTask : ActionTask
{
    [SerializeField, HideInInspector]
    public BBParameter<ScoreCategoryEnum> m_scoreCategory = new BBParameter<ScoreCategoryEnum>();
    [SerializeField, HideInInspector]
    public BBParameter<int> m_quantity = new BBParameter<int>();




    protected override string info
    {
        get
        {

            string info = base.info;

            info += "\n add " + m_quantity + " points to " + m_scoreCategory;

            return info;

        }
    }

    protected sealed override void OnExecute()
    {
        base.OnExecute();

        IStatModSource modSource = null;
        // If the owning graph is a stat-modifier source, its StatModSource is forwarded with the
        // score; otherwise null is passed.
        IStatModSource ownerStatModSource = ownerSystem as IStatModSource;

        if(ownerStatModSource != null)
        {
            modSource = ownerStatModSource.StatModSource;
        }

        // OnScoreSet is the completion callback, so the task stays running until AddScore invokes
        // it.
        Player.Instance.AddScore( m_scoreCategory.value, "generic", m_quantity.value, true, modSource, OnScoreSet);
    }


    private void OnScoreSet()
    {
        EndAction();
    }
}
