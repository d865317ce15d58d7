/*
 * Graph action that adds its multiplier value to one of six score multiplier totals on the
 * Challenge singleton, chosen by m_multiplierType. Revert mode adds the negated value, so applying
 * and later reverting the same value restores the total. The change is additive: a Global total of
 * 1.0 becomes 1.5 after applying 0.5, and 1.0 again after reverting it.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using System;

[Name("Add Score Multiplier")]
public class AddScoreMultiplier : ActionTask
{
    public enum Mode
    {
        Apply,
        Revert,
    };

    public enum ScoreMultiplierType
    {
        Global,
        Trials,
        Equipment,
        Blessings,
        Curses,
        Adventures,
    }

    [SerializeField, HideInInspector]
    public Mode m_mode;

    [SerializeField, HideInInspector]
    public ScoreMultiplierType m_multiplierType;

    [SerializeField, HideInInspector]
    public BBParameter<float> m_multiplier;

    protected override string info
    {
        get
        {
            return string.Format("{0} {1} x{2}", m_mode == Mode.Apply ? "Add" : "Remove", m_multiplierType, m_multiplier.value);
        }
    }

    protected override void OnExecute()
    {
        float multiplier = m_multiplier.value;

        if (m_mode == Mode.Revert)
        {
            // Negating keeps Apply and Revert exact inverses under addition.
            multiplier = -multiplier;    
        }

        switch(m_multiplierType)
        {
            case ScoreMultiplierType.Global:
                Challenge.Instance.ScoreMultiplierGlobal += multiplier;
                break;
            case ScoreMultiplierType.Trials:
                Challenge.Instance.ScoreMultiplierTrials += multiplier;
                break;
            case ScoreMultiplierType.Equipment:
                Challenge.Instance.ScoreMultiplierEquipment += multiplier;
                break;
            case ScoreMultiplierType.Blessings:
                Challenge.Instance.ScoreMultiplierBlessings += multiplier;
                break;
            case ScoreMultiplierType.Curses:
                Challenge.Instance.ScoreMultiplierCurses += multiplier;
                break;
            case ScoreMultiplierType.Adventures:
                Challenge.Instance.ScoreMultiplierAdventures += multiplier;
                break;
            // A value outside the six named types throws, and the action does not end.
            default:
                throw new NotSupportedException();
        }

        EndAction();
    }
}
