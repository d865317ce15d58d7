/*
 * Applies the inherited modifiable float operation to the companion card's MaxHealth, with
 * "Companion Max Health" as the base label.
 */
using ParadoxNotion.Design;

[Category("Companions")]
[Name("Set Max Health (Float)")]
public class SetCompanionMaxHealthTask : SetCompanionStatModifiableFloatTask
{
    protected override IModifiableFloatStat Stat
    {
        get { return Player.Instance.CompanionCard.Stats.MaxHealth; }
    }

    protected override string StatName
    {
        get { return "Companion Max Health"; }
    }
}
