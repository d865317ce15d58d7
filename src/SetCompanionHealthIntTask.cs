/*
 * Sets the companion card's integer health through the inherited int stat task, labelled
 * "Companion Health".
 */
using ParadoxNotion.Design;

[Category("Companions")]
[Name("Set Health (Int)")]
public class SetCompanionHealthIntTask : SetCompanionStatIntTask
{
    protected override IStat<int> Stat
    {
        get { return Player.Instance.CompanionCard.Stats.Health; }
    }

    public override string ValueAString
    {
        get { return "Companion Health"; }
    }
}
