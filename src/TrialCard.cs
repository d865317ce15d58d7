using UnityEngine;

/// <summary>
/// A card that adds a trial to the challenge; equipped through Trials.
/// </summary>
public class TrialCard : Card
{
    [SerializeField]
    private Trial m_trial = new Trial();

    public Trial Trial
    {
        get { return m_trial; }
    }
}
