/*
 * Sets the companion card's health as a float through the inherited float stat task, labelled
 * "Companion Health".
 */
using ParadoxNotion.Design;

[Category("Companions")]
[Name("Set Health (Float)")]
public class SetCompanionHealthTask : SetCompanionStatFloatTask
{
    protected override IStat<float> Stat
    {
        get { return Player.Instance.CompanionCard.Stats.Health; }
    }

    public override string ValueAString
    {
        get { return "Companion Health"; }
    }
}
