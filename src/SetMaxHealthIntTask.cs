/*
 * Applies the inherited modifiable int operation to the player's MaxHealth, with "Max Health" as
 * the base label and the MaxHealth keyword.
 */
using ParadoxNotion.Design;
using System.Collections.Generic;

[Category("Player Stats")]
[Name("Set Max Health (Int)")]
public class SetMaxHealthIntTask : SetPlayerStatModifiableIntTask, IKeywordOwner
{
    protected override IModifiableIntStat Stat
    {
        get { return Player.Instance.MaxHealth; }
    }

    protected override string StatName
    {
        get { return "Max Health"; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            yield return Keyword.MaxHealth;
        }
    }
}
