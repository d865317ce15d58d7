/*
 * Applies the inherited modifiable int operation to the companion card's MaxHealth, with
 * "Companion Max Health" as the base label.
 */
using ParadoxNotion.Design;

[Category("Companions")]
[Name("Set Max Health (Int)")]
public class SetCompanionMaxHealthIntTask : SetCompanionStatModifiableIntTask
{
    protected override IModifiableIntStat Stat
    {
        get { return Player.Instance.CompanionCard.Stats.MaxHealth; }
    }

    protected override string StatName
    {
        get { return "Companion Max Health"; }
    }
}
