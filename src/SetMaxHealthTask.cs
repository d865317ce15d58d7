/*
 * Applies the inherited modifiable float operation to the player's MaxHealth, with "Max Health" as
 * the base label and the MaxHealth keyword.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;

[Category("Player Stats")]
[Name("Set Max Health (Float)")]
public class SetMaxHealthTask : SetPlayerStatModifiableFloatTask, IKeywordOwner
{
    protected override IModifiableFloatStat Stat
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
